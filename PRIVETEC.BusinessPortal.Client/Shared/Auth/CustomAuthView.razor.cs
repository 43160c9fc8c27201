/*
 * Wraps Blazor's AuthorizeView so content can be gated on one AuthRole or an array of them, and
 * can optionally require every listed role instead of any one. OnParametersSet turns Roles, or
 * Role if Roles is null, into the comma-separated string that AuthorizeView's Roles parameter
 * expects. BuildRenderTree reads that string on each render. Roles and Role are also cascaded by
 * type to descendants, which is how RequiresAuthRole receives them. The AuthenticationState from
 * AuthorizeView is cascaded into the authorized and not-authorized content.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Enums;
using Microsoft.AspNetCore.Components.Authorization;
using System.Linq;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Auth
{
    public class CustomAuthView : ComponentBase
    {
        /// <summary>
        /// Runs before each render that follows new parameters, so RolesAsString is current when
        /// BuildRenderTree passes it on. Roles wins over Role when both are set. With neither set,
        /// RolesAsString is not reassigned and keeps what it held, which is null on the first pass.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (Roles is not null)
            {
                // Two roles X and Y give "X, Y", since enum values are written by name;
                // AuthorizeView treats the string as a comma-delimited role list.
                RolesAsString = String.Join(", ", Roles);
            }
            else if (Role.HasValue)
            {
                // Role is not a collection, so this joins a single value and yields just its name
                // with no separator.
                RolesAsString = String.Join(", ", Role);
            }
        }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The two outer CascadingValue components publish Roles and Role keyed by their types
            // AuthRole[] and AuthRole?. A descendant with a matching [CascadingParameter], such as
            // RequiresAuthRole, gets them without explicit passing; an unset value cascades as
            // null.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<AuthRole[]>>(0);
            __builder.AddComponentParameter(1, "Value", Roles);
            __builder.AddComponentParameter(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<AuthRole?>>(3);
                __builder2.AddComponentParameter(4, "Value", Role);
                __builder2.AddComponentParameter(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {

                    // Both branches render the same AuthorizeView with the same comma-joined Roles
                    // string, and AuthorizeView grants access when the user has any listed role;
                    // with RequiresAll the Authorized branch also checks that the user has every one.
                    if (RequiresAll)
                    {

                        __builder3.OpenComponent<AuthorizeView>(6);
                        __builder3.AddComponentParameter(7, "Roles", RolesAsString);
                        // Reached only after AuthorizeView has found at least one listed role. For
                        // example, with Roles = [X, Y], a user in X alone passes AuthorizeView,
                        // but All finds Y missing. Roles are matched by enum name through
                        // IsInRole. With neither Roles nor Role set, the sequence is empty and All
                        // returns true.
                        __builder3.AddComponentParameter(8, "Authorized", (Microsoft.AspNetCore.Components.RenderFragment<AuthenticationState>)((context) => (__builder4) => {
                            // Cascades AuthorizeView's AuthenticationState so the content fragment
                            // and its children can take it as a cascading parameter.
                            __builder4.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<AuthenticationState>>(9);
                            __builder4.AddComponentParameter(10, "Value", context);
                            __builder4.AddComponentParameter(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                // A user lacking any listed role gets NotAuthorizedContent (OfType
                                // leaves out an unset Role).
                                __builder5.AddContent(12, (Roles ?? new[] { Role }.OfType<AuthRole>()).All(role => context.User.IsInRole(role.ToString())) ? AuthorizedContent : NotAuthorizedContent);
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        // Used when the user is unauthenticated or holds none of the listed roles.
                        __builder3.AddComponentParameter(13, "NotAuthorized", (Microsoft.AspNetCore.Components.RenderFragment<AuthenticationState>)((context) => (__builder4) => {
                            __builder4.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<AuthenticationState>>(14);
                            __builder4.AddComponentParameter(15, "Value", context);
                            __builder4.AddComponentParameter(16, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(17, NotAuthorizedContent);
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.AddComponentParameter(18, "Authorizing", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(19, AuthorizingContent);
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        // Without RequiresAll, AuthorizeView's any-role check alone picks the
                        // fragment.
                        __builder3.OpenComponent<AuthorizeView>(20);
                        __builder3.AddComponentParameter(21, "Roles", RolesAsString);
                        __builder3.AddComponentParameter(22, "Authorized", (Microsoft.AspNetCore.Components.RenderFragment<AuthenticationState>)((context) => (__builder4) => {
                            __builder4.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>>(23);
                            __builder4.AddComponentParameter(24, "Value", context);
                            __builder4.AddComponentParameter(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(26, AuthorizedContent);
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.AddComponentParameter(27, "NotAuthorized", (Microsoft.AspNetCore.Components.RenderFragment<AuthenticationState>)((context) => (__builder4) => {
                            __builder4.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>>(28);
                            __builder4.AddComponentParameter(29, "Value", context);
                            __builder4.AddComponentParameter(30, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(31, NotAuthorizedContent);
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.AddComponentParameter(32, "Authorizing", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(33, AuthorizingContent);
                        }
                        ));
                        __builder3.CloseComponent();

                    }
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        /// <summary>
        /// A fragment left null renders nothing for its state.
        /// </summary>
        [Parameter] public RenderFragment AuthorizedContent { get; set; }
        [Parameter] public RenderFragment NotAuthorizedContent { get; set; }
        [Parameter] public RenderFragment AuthorizingContent { get; set; }
        [Parameter] public AuthRole[] Roles { get; set; }
        [Parameter] public AuthRole? Role { get; set; }
        [Parameter] public bool RequiresAll { get; set; }
        /// <summary>
        /// Not a [Parameter]: it is derived in OnParametersSet and read by BuildRenderTree.
        /// </summary>
        public string RolesAsString { get; set; }
    }
}
