/*
 * Chooses whether to deploy. AddDoNotDeploy appears in JSON as ADD_DO_NOT_DEPLOY, though its
 * Description label reads Do Not Deploy.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum DeployType
{
    [Description("Deploy")]
    [EnumMember(Value = "DEPLOY")]
    DEPLOY,
    [Description("Do Not Deploy")]
    [EnumMember(Value = "ADD_DO_NOT_DEPLOY")]
    AddDoNotDeploy,
}
