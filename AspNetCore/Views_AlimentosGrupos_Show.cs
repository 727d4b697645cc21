/*
 * Renders the page that lists and edits the food entries belonging to one diet group, with the
 * diet itself as the page model and the group read from ViewBag. Output is written top to bottom.
 * First comes a script whose new-row handler stamps the group's id onto each new record. Then come
 * summary cards for the diet and the group. Last is a DevExtreme data grid whose load, insert,
 * update and delete calls go to the AlimentosGrupos endpoints, with loading filtered by the group
 * id. The grid names its JavaScript handlers as strings, so they must match the function names in
 * the script text.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_AlimentosGrupos_Show), @"mvc.1.0.view", @"/Views/AlimentosGrupos/Show.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Authentication;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.SignalR;
    using Microsoft.Extensions.Configuration;
    using CALRAZO.Models;
#line 2 "/Views/AlimentosGrupos/Show.cshtml"
    using DevExtreme.AspNet.Data;
    #line default
    #line hidden
#line 3 "/Views/AlimentosGrupos/Show.cshtml"
    using DevExtreme.AspNet.Mvc;
    
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6e4348a58a32b4a5bf7a041f5a6a3a97e7d796e0", @"/Views/AlimentosGrupos/Show.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_AlimentosGrupos_Show : Microsoft.AspNetCore.Mvc.Razor.RazorPage<Dieta>
    {
        /// <summary>
        /// These RazorInject properties are set by the Razor view activator before ExecuteAsync
        /// runs; Html is typed to Dieta so its expressions bind against the model.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Dieta> Html { get; private set; }
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#line 4 "/Views/AlimentosGrupos/Show.cshtml"
  
    ViewData["Title"] = "Alimentos Grupos";
    // If ViewBag.DietaGrupo is absent this yields null and every later dietaGrupo.id access
    // throws; a value of another type fails the cast with InvalidCastException.
    var dietaGrupo = (DietaGrupo)ViewBag.DietaGrupo;

#line default
#line hidden
            WriteLiteral("\r\n");
            // The Js section contributes only a line break; the script below is written into the
            // page body itself.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            }
            );
            // The grid is looked up by the "#grid" id given to it further down, and the 355 passed
            // here is the same figure used in the grid's windowsHeight(355) height expression.
            WriteLiteral(@"
<script type=""text/javascript"">
    var dataGrid = null;

    $(function () {
        dataGrid = $(""#grid"").dxDataGrid(""instance"");
        resizeRegisterEvent(dataGrid, 355);
    });

    const onInitNewRow = (e) => {
        e.data.id = 0;
        e.data.iddietasgrupos = ");
#line 17 "/Views/AlimentosGrupos/Show.cshtml"
                           // The group id is written straight into the script as a literal, so
                           // with a group id of 7 the line becomes e.data.iddietasgrupos = 7; and
                           // every row added from this page defaults to that group.
                           Write(dietaGrupo.id);

#line default
#line hidden
            // The handler name keeps the spelling onDataErrorOcurred because the grid refers to it
            // by that exact string.
            WriteLiteral(@";
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }
</script>

");
#line 28 "/Views/AlimentosGrupos/Show.cshtml"
// The diet card is rendered from the page model, and the group card below from the ViewBag group.
Write(await Html.PartialAsync("~/Views/Shared/_CardDieta.cshtml", Model));

#line default
#line hidden
            WriteLiteral("\r\n");
#line 29 "/Views/AlimentosGrupos/Show.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_CardDietaGrupo.cshtml", dietaGrupo));

#line default
#line hidden
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#line 33 "/Views/AlimentosGrupos/Show.cshtml"
   // With RemoteOperations on, paging, sorting and filtering are passed to the load URL instead of
   // being done in the browser. For group 7 the load URL is /AlimentosGrupos/Get?idDietasGrupos=7,
   // while insert, update and delete use fixed URLs keyed by "id".
   Write(Html.DevExtreme().DataGrid<AlimentoGrupo>()
            .ID("grid")
            .OnDataErrorOccurred("onDataErrorOcurred")
            .OnInitNewRow("onInitNewRow")
            .Width("100%")
            .Height(new JS("windowsHeight(355)"))
            .ErrorRowEnabled(false)
            // https://js.devexpress.com/jQuery/Documentation/ApiReference/UI_Components/dxDataGrid/Configuration/selection/
            .Selection(s => s.Mode(SelectionMode.Single))
            .RemoteOperations(true)
            .AllowColumnReordering(true)
            .AllowColumnResizing(true)
            .ColumnResizingMode(ColumnResizingMode.Widget)
            .ColumnAutoWidth(false)
            .ColumnChooser(cc => cc.Enabled(true))
            .RowAlternationEnabled(true)
            .HoverStateEnabled(true)
            .ShowBorders(true)
            .Paging(p => p.PageSize(30))
            .Pager(p => p.ShowPageSizeSelector(true).AllowedPageSizes(new[] { 30, 50, 100, 200 }))
            .FilterPanel(f => f.Visible(true))
            .HeaderFilter(h => h.Visible(true))
            .Sorting(sorting => sorting.Mode(GridSortingMode.Multiple))
            .Export(e => e.Enabled(true).AllowExportSelectedData(true))
            .DataSource(d => d.RemoteController()
                .Key("id")
                .LoadUrl("/AlimentosGrupos/Get?idDietasGrupos=" + dietaGrupo.id)
                .InsertUrl("/AlimentosGrupos/Post")
                .UpdateUrl("/AlimentosGrupos/Put")
                .DeleteUrl("/AlimentosGrupos/Delete")
            )
            .Columns(columns =>
            {
                columns.Add()
                    .Type(GridCommandColumnType.Buttons)
                    .Width(80)
                    .Buttons(b =>
                    {
                        b.Add().Name(GridColumnButtonName.Edit);
                        b.Add().Name(GridColumnButtonName.Delete);
                    });
                // The id column is read-only in the grid; for new rows onInitNewRow sets it to 0.
                columns.AddFor(c => c.id)
                    .Width(80)
                    .AllowEditing(false);
                // This column is hidden and not editable in the grid, but its lookup loads the
                // groups of the current diet (Model.id) so the group's descricao can be shown for
                // the stored id.
                columns.AddFor(c => c.iddietasgrupos)
                    .Width(200)
                    .Lookup(lookup => lookup.DataSource(d => d.RemoteController()
                        .Key("id")
                        .LoadUrl("/DietasGrupos/Get?idDietas=" + Model.id)
                    )
                   .DisplayExpr("descricao")
                   .ValueExpr("id")
                    )
                    .AllowEditing(false)
                    .Visible(false);
                columns.AddFor(c => c.descricao)
                    .Width(200);
                columns.AddFor(c => c.quantidade)
                    .Width(200);
                columns.AddFor(c => c.substituicoes)
                    .Width(200);

            })
            .Editing(editing =>
            {
                // Editing uses a popup; adding, updating and deleting are all allowed, and row
                // buttons appear through the Edit and Delete command column.
                editing.Mode(GridEditMode.Popup);
                editing.Popup(p => p.Title("Alimentos Grupos")
                    .ShowTitle(true)
                    .Width(800)
                    .Height("auto")
                );
                editing.AllowAdding(true);
                editing.AllowUpdating(true);
                editing.AllowDeleting(true);
                editing.UseIcons(true);
                // The form is one group two columns wide: id takes one column with an empty item
                // filling the other, and each remaining field spans both.
                editing.Form(form => form.Items(items => items.AddGroup().ColCount(2).ColSpan(2).Items(groupItems =>
                {
                    groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                    groupItems.AddEmpty().ColSpan(1);
                    // The lookup editor takes its items from the column's lookup source, and for
                    // new rows its value is the group id preset by onInitNewRow.
                    groupItems.AddSimpleFor(m => m.iddietasgrupos)
                          .Editor(w => w.Lookup().ShowClearButton(true))
                          .Visible(true)
                          .ColSpan(2);
                    groupItems.AddSimpleFor(m => m.descricao).Visible(true).ColSpan(2);
                    groupItems.AddSimpleFor(m => m.quantidade).Visible(true).ColSpan(2);
                    groupItems.AddSimpleFor(m => m.substituicoes).Visible(true).ColSpan(2);
                })));
            })
    ); 
#line default
#line hidden
            // Closes the card-body and card divs opened before the grid.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
