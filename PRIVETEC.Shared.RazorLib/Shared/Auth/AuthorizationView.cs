/*
 * Shows or hides content by the user's roles, built on AuthorizeView. OnParametersSet turns Roles,
 * or the single Role when Roles is null, into the comma list that AuthorizeView takes, and it runs
 * before each render. Roles and Role are also cascaded by type around everything inside, and each
 * branch cascades the AuthenticationState. This lets a RequiresRole shown on denial read the same
 * roles without being given them. AuthorizedContent falls back to ChildContent, and
 * NotAuthorizedContent falls back to a full RequiresRole message.
 */
namespace PRIVETEC.Shared.RazorLib.Shared.Auth
{
    public class AuthorizationView<TRole> : global::Microsoft.AspNetCore.Components.ComponentBase where TRole : System.Enum
    {
        /// <summary>
        /// Holds the enum names joined with ", ". It is rebuilt in OnParametersSet whenever
        /// parameters arrive, so it follows the current Roles or Role.
        /// </summary>
        private string _rolesAsString;

        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The array is cascaded under its type TRole[] so that RequiresRole's Roles cascading
            // parameter binds to it. A null Roles is cascaded as null, which sends RequiresRole to
            // its single-Role path.
            __builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<TRole[]>>(0);
            __builder.AddComponentParameter(1, "Value", Roles);
            __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // Role is cascaded separately under its type TRole, because cascading parameters
                // match on type. When two views with the same TRole are nested, the nearer one
                // wins.
                __builder2.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<TRole>>(3);
                __builder2.AddComponentParameter(4, "Value", Role);
                __builder2.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Both branches pass the same comma list to AuthorizeView, which grants access
                    // when the user holds any one of the roles; with RequiresAll its Authorized
                    // branch also checks that the user holds every one of them.
                    if (RequiresAll)
                    {
                        __builder3.OpenComponent<global::Microsoft.AspNetCore.Components.Authorization.AuthorizeView>(6);
                        __builder3.AddComponentParameter(7, "Roles", _rolesAsString);
                        // context is the AuthenticationState that AuthorizeView resolved.
                        // Cascading it lets content below read the user without needing its own
                        // AuthorizeView.
                        __builder3.AddAttribute(8, "Authorized", (global::Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder4) => {
                            __builder4.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>>(9);
                            __builder4.AddComponentParameter(10, "Value", context);
                            // Example: with Roles {A, B}, a user holding only A enters Authorized
                            // because AuthorizeView needs just one match, but the All check below
                            // fails and the denial content shows. IsInRole compares
                            // role.ToString(), the member name, which is the same name used in
                            // _rolesAsString.
                            __builder4.AddAttribute(11, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                // A user lacking any listed role gets the not-authorized content.
                                if ((Roles ?? new TRole[] { Role }).All(role => context.User.IsInRole(role.ToString())))
                                {
                                    // AuthorizedContent takes precedence, and ChildContent is used
                                    // only when it is null.
                                    __builder5.AddContent(12, AuthorizedContent ?? ChildContent);
                                }
                                else if (NotAuthorizedContent != null)
                                {
                                    __builder5.AddContent(38, NotAuthorizedContent);
                                }
                                else
                                {
                                    // RequiresRole reads Roles and Role from the cascades above
                                    // and is given only RequiresAll here. Its MessageLayout stays
                                    // at Full, so the whole message renders.
                                    __builder5.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Auth.RequiresRole<TRole>>(39);
                                    __builder5.AddComponentParameter(40, "RequiresAll", RequiresAll);
                                    __builder5.CloseComponent();
                                }
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        // Reached when the user holds none of the listed roles or is not signed
                        // in. It uses the same fallback as the denial path inside Authorized.
                        __builder3.AddAttribute(13, "NotAuthorized", (global::Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder4) => {
                            __builder4.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>>(14);
                            __builder4.AddComponentParameter(15, "Value", context);
                            __builder4.AddAttribute(16, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                if (NotAuthorizedContent != null)
                                {
                                    __builder5.AddContent(17, NotAuthorizedContent);
                                }
                                else
                                {
                                    __builder5.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Auth.RequiresRole<TRole>>(18);
                                    __builder5.AddComponentParameter(19, "RequiresAll", RequiresAll);
                                    __builder5.CloseComponent();
                                }
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        // Shown while the authentication state is still being resolved; a null
                        // AuthorizingContent adds nothing.
                        __builder3.AddAttribute(20, "Authorizing", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(21, AuthorizingContent);
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        // Without RequiresAll the role test is left entirely to AuthorizeView's
                        // any-match, so this Authorized branch has no inner check.
                        __builder3.OpenComponent<global::Microsoft.AspNetCore.Components.Authorization.AuthorizeView>(22);
                        __builder3.AddComponentParameter(23, "Roles", _rolesAsString);
                        __builder3.AddAttribute(24, "Authorized", (global::Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder4) => {
                            __builder4.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>>(25);
                            __builder4.AddComponentParameter(26, "Value", context);
                            __builder4.AddAttribute(27, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(28, AuthorizedContent ?? ChildContent);
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.AddAttribute(29, "NotAuthorized", (global::Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder4) => {
                            __builder4.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>>(30);
                            __builder4.AddComponentParameter(31, "Value", context);
                            __builder4.AddAttribute(32, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                if (NotAuthorizedContent != null)
                                {
                                    __builder5.AddContent(33, NotAuthorizedContent);
                                }
                                else
                                {
                                    __builder5.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Auth.RequiresRole<TRole>>(34);
                                    __builder5.AddComponentParameter(35, "RequiresAll", RequiresAll);
                                    __builder5.CloseComponent();
                                }
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.AddAttribute(36, "Authorizing", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(37, AuthorizingContent);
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
        /// Marked EditorRequired, but ChildContent can stand in for it. If both are null, the
        /// authorized view renders nothing.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.Parameter]
        [global::Microsoft.AspNetCore.Components.EditorRequired]
        public global::Microsoft.AspNetCore.Components.RenderFragment AuthorizedContent { get; set; }

        /// <summary>
        /// Content placed directly inside the tag; shown like AuthorizedContent when that is not set.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.Parameter]
        public global::Microsoft.AspNetCore.Components.RenderFragment ChildContent { get; set; }

        /// <summary>
        /// When null, a denied user sees RequiresRole's full message instead.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.Parameter]
        public global::Microsoft.AspNetCore.Components.RenderFragment NotAuthorizedContent { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        public global::Microsoft.AspNetCore.Components.RenderFragment AuthorizingContent { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        public TRole[] Roles { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        public TRole Role { get; set; }

        /// <summary>
        /// Chooses between the two AuthorizeView blocks and is passed on to RequiresRole for its
        /// wording.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.Parameter]
        public bool RequiresAll { get; set; }

        /// <summary>
        /// For Roles {A, B} the list becomes "A, B"; with Roles null and Role A it becomes "A".
        /// </summary>
        protected override void OnParametersSet()
        {
            // string.Join<TRole> calls ToString on each value. When neither Roles nor Role is set,
            // the list holds the ToString of default(TRole).
            _rolesAsString = string.Join<TRole>(", ", Roles ?? new TRole[] { Role });
        }
    }
}
