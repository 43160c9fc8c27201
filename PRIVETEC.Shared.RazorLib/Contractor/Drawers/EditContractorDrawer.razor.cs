/*
 * Renders a drawer for editing an existing contractor that the caller supplies, plus a loading
 * overlay. OpenDrawer stores the given contractor and then sets IsOpen, which takes a Copy() of
 * it. The form binds to that copy, and Update sends the copy through ContractorCommands. The
 * drawer counts as open while the copy exists, so closing it or a successful update clears both
 * references. As a plain ComponentBase it follows no Fluxor state and shows only what OpenDrawer
 * passed in.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.RazorLib.Contractor.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Drawers;

public class EditContractorDrawer : ComponentBase
{
     [Inject]
     public ContractorCommands ContractorCommands { get; set; } = null!;

     private ContractorDto? Contractor { get; set; } = null;
     private ContractorDto? ContractorCopy { get; set; } = null;
     private bool LoadOverlay { get; set; } = false;
     private bool IsOpen
     {
          // Open state is keyed to the copy rather than to Contractor, because the form and Update
          // both work on the copy.
          get => ContractorCopy is not null;
          set
          {
               // Order matters here. Contractor must already be set when value is true, since the
               // next line copies it; if Contractor is null, the copy is null and the drawer stays
               // closed. Setting true while already open re-copies and discards unsaved edits.
               Contractor = value ? Contractor : null;
               ContractorCopy = value ? Contractor?.Copy() : null;
          }
     }

     public void OpenDrawer(ContractorDto contractor)
     {
          // Assigned before IsOpen so that the setter has a contractor to copy.
          Contractor = contractor;
          IsOpen = true;
          // Called from a parent rather than from this component's own event handler, so the
          // render is requested explicitly.
          StateHasChanged();
     }

     private async Task Update()
     {
          // Guards against a submit arriving after the drawer has closed and the copy was cleared.
          if (ContractorCopy is null) return;
          LoadOverlay = true;

          var response = await ContractorCommands.Update(ContractorCopy, showSuccess: true, updateState: true);
          // A failed update leaves the copy and its edits in place so the user can resubmit. A
          // successful one closes the drawer and drops both references.
          if (response.Succeeded) IsOpen = false;
          LoadOverlay = false;
     }

     protected override void BuildRenderTree(RenderTreeBuilder builder)
     {
          // Sequence numbers are fixed constants used by Blazor's diff. Keep them unique within
          // this method and unchanged when adding frames.
          builder.OpenComponent<Drawer>(0);
          builder.AddComponentParameter(1, "Open", IsOpen);
          builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
          builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
          {
               header.OpenElement(4, "div");
               header.AddAttribute(5, "class", "w-100");
               header.OpenComponent<MudText>(6);
               header.AddComponentParameter(7, "Class", "fw-bold");
               header.AddComponentParameter(8, "Typo", Typo.h5);
               header.AddComponentParameter(9, "ChildContent", (RenderFragment)(title => title.AddContent(10, "Contractor Details")));
               header.CloseComponent();
               header.CloseElement();
          }));
          builder.AddComponentParameter(11, "DrawerContent", (RenderFragment)(content =>
          {
               content.OpenElement(12, "div");
               content.AddAttribute(13, "class", "d-flex flex-column h-100");

               content.OpenComponent<MudGrid>(14);
               content.AddComponentParameter(15, "Class", "mb-12");
               content.AddComponentParameter(16, "ChildContent", (RenderFragment)(grid =>
               {
                    grid.OpenComponent<MudItem>(17);
                    grid.AddComponentParameter(18, "xs", 12);
                    grid.AddComponentParameter(19, "ChildContent", (RenderFragment)(item =>
                    {
                         item.OpenComponent<MudText>(20);
                         item.AddComponentParameter(21, "Class", "fw-bold");
                         item.AddComponentParameter(22, "Typo", Typo.subtitle1);
                         item.AddComponentParameter(23, "ChildContent", (RenderFragment)(label => label.AddContent(24, "Contractor Id")));
                         item.CloseComponent();
                         item.AddMarkupContent(25, "\n                    ");
                         item.OpenComponent<MudText>(26);
                         item.AddComponentParameter(27, "Typo", Typo.body1);
                         // The ID is read from Contractor, the object passed to OpenDrawer, not
                         // from the copy being edited.
                         item.AddComponentParameter(28, "ChildContent", (RenderFragment)(text => text.AddContent(29, Contractor?.PublicId)));
                         item.CloseComponent();
                    }));
                    grid.CloseComponent();
               }));
               content.CloseComponent();

               // The form only exists while a copy exists, which matches the open state.
               if (ContractorCopy is not null)
               {
                    content.OpenComponent<ContractorForm>(30);
                    content.AddComponentParameter(31, "Contractor", ContractorCopy);
                    content.AddComponentParameter(32, "OnSubmitAsync", new Func<Task>(Update));
                    content.AddComponentParameter(33, "ButtonText", "Update Contractor");
                    content.CloseComponent();
               }
               content.CloseElement();
          }));
          builder.CloseComponent();

          builder.AddMarkupContent(34, "\n\n");

          builder.OpenComponent<LoadingOverlay>(35);
          builder.AddComponentParameter(36, "Loading", LoadOverlay);
          builder.CloseComponent();
     }
}
