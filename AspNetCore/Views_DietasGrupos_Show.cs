/*
 * Renders the page for one diet (a Dieta model) and lists that diet's groups in an editable
 * DevExtreme data grid whose reads and writes go to the DietasGrupos controller URLs. ExecuteAsync
 * writes the page in order: title, an empty Js section, an inline script, a diet card partial,
 * then the grid inside a card. The model's id appears twice, as the default iddietas for new rows
 * in the script and as the idDietas query value on the grid's load URL. The script's functions are
 * bound to grid events by name, so their names and the grid ID must stay in step.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_DietasGrupos_Show), @"mvc.1.0.view", @"/Views/DietasGrupos/Show.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "D:\t13.calrazo\Views\DietasGrupos\Show.cshtml"
using CALRAZO.Models;

#line default
#line hidden
#line 2 "D:\t13.calrazo\Views\DietasGrupos\Show.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#line 3 "D:\t13.calrazo\Views\DietasGrupos\Show.cshtml"
using DevExtreme.AspNet.Data;

#line default
#line hidden
#line 4 "D:\t13.calrazo\Views\DietasGrupos\Show.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#line 1 "D:\t13.calrazo\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 2 "D:\t13.calrazo\Views\_ViewImports.cshtml"
using CALRAZO.Models;

#line default
#line hidden
#line 3 "D:\t13.calrazo\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 4 "D:\t13.calrazo\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Razor;

#line default
#line hidden
#line 5 "D:\t13.calrazo\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 6 "D:\t13.calrazo\Views\_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#line 7 "D:\t13.calrazo\Views\_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc.Builders.DataSources;

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    /// <summary>
    /// Each attribute pairs a SHA1 hash with a view path, one for this view and one for the imports
    /// file it uses.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a9b7171decb4f79d4b4ad371adb37499e0ed329a", @"/Views/DietasGrupos/Show.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_DietasGrupos_Show : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CALRAZO.Models.Dieta>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output order here is the HTML order, so moving a Write call moves that markup on the
        /// page.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#line 6 "D:\t13.calrazo\Views\DietasGrupos\Show.cshtml"
  
    // ViewData is shared with other views rendered for the same request, so the title is available
    // outside this page body.
    ViewData["Title"] = "Dietas Grupos";

#line default
#line hidden
            WriteLiteral("\r\n");
            // The Js section holds only a line break; the script below is written straight into
            // the body instead.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            }
            );
            // The script looks up the grid by the id "grid", which must match the ID set on the
            // grid builder. It also passes the same 280 offset that the grid uses for its starting
            // height.
            WriteLiteral(@"
<script type=""text/javascript"">
    var dataGrid = null;

    $(function () {
        dataGrid = $(""#grid"").dxDataGrid(""instance"");
        resizeRegisterEvent(dataGrid, 280);
    });

    const onInitNewRow = (e) => {
        e.data.id = 0;
        e.data.iddietas = ");
#line 28 "D:\t13.calrazo\Views\DietasGrupos\Show.cshtml"
                     // Writes the diet id into the script, so a diet with id 7 yields
                     // `e.data.iddietas = 7;` and every new row starts with id 0 and iddietas 7.
                     Write(Model.id);

#line default
#line hidden
            // onDataErrorOcurred shows the error message through Notify. onClickAlimentosGrupos
            // opens a new window for the clicked row, e.g. a group with id 12 opens
            // /AlimentosGrupos/Show?idDietasGrupos=12.
            WriteLiteral(@";
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }

    const onClickAlimentosGrupos = (e) => {
        window.open(`/AlimentosGrupos/Show?idDietasGrupos=${e.row.data.id}`);
    }

</script>

");
#line 43 "D:\t13.calrazo\Views\DietasGrupos\Show.cshtml"
// Renders the diet card from the same model and awaits it, so it appears above the grid card.
Write(await Html.PartialAsync("~/Views/Shared/_CardDieta.cshtml", Model));

#line default
#line hidden
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#line 48 "D:\t13.calrazo\Views\DietasGrupos\Show.cshtml"
   // RemoteOperations(true) makes the grid request paging, sorting and filtering from the load URL
   // instead of doing them in the browser. ErrorRowEnabled(false) turns off the grid's error row,
   // leaving data errors to the onDataErrorOcurred handler. The height is a JS expression
   // evaluated in the browser. Rows are keyed by id for the update and delete calls.
   Write(Html.DevExtreme().DataGrid<DietaGrupo>()
        .ID("grid")
        .OnDataErrorOccurred("onDataErrorOcurred")
        .OnInitNewRow("onInitNewRow")
        .Width("100%")
        .Height(new JS("windowsHeight(280)"))
        .ErrorRowEnabled(false)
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
        .Pager(p => p.ShowPageSizeSelector(true).AllowedPageSizes(new int[] { 30, 50, 100, 200 }))
        .FilterPanel(f => f.Visible(true))
        .HeaderFilter(h => h.Visible(true))
        .Sorting(sorting => sorting.Mode(GridSortingMode.Multiple))
        .Export(e => e.Enabled(true).AllowExportSelectedData(true))

        .DataSource(d => d.RemoteController()
                          .Key("id")
                          .LoadUrl("/DietasGrupos/Get?idDietas=" + Model.id.ToString())
                          .InsertUrl("/DietasGrupos/Post")
                          .UpdateUrl("/DietasGrupos/Put")
                          .DeleteUrl("/DietasGrupos/Delete")
        )
        .Columns(columns => {
            // A 120-pixel command column holds the edit and delete buttons plus a custom foods
            // button.
            columns.Add().Type(GridCommandColumnType.Buttons)
                         .Width(120)
                         .Buttons(b => {
                             b.Add().Name(GridColumnButtonName.Edit);
                             b.Add().Name(GridColumnButtonName.Delete);
                             // Its click runs onClickAlimentosGrupos, which reads the row's id.
                             b.Add().Hint("Alimentos")
                                    .Icon("food")
                                    .OnClick("onClickAlimentosGrupos");
                         });

            // The key column is shown but cannot be edited in the grid.
            columns.AddFor(c => c.id)
                    .Width(80)
                    .AllowEditing(false);

            // Hidden in the grid, this column resolves iddietas to the diet's descricao through a
            // lookup loaded from Dietas/Get, keyed and valued by id.
            columns.AddFor(c => c.iddietas)
                    .Width(200)
                    .Lookup(lookup => lookup
                        .DataSource(d => d.Mvc().Controller("Dietas").LoadAction("Get").Key("id"))
                        .DisplayExpr("descricao")
                        .ValueExpr("id")
                    )
                    .AllowEditing(false)
                    .Visible(false);
            columns.AddFor(c => c.descricao)
                    .Width(300);


        })
        .Editing(editing => {
            // Edits open in an 800-pixel-wide popup whose height fits its form.
            editing.Mode(GridEditMode.Popup);
            editing.Popup(p => p.Title("Dietas Grupos")
                                .ShowTitle(true)
                                .Width(800)
                                .Height("auto")
            );
            editing.AllowAdding(true);
            editing.AllowUpdating(true);
            editing.AllowDeleting(true);
            editing.UseIcons(true);
            editing.Form(form => form.Items(items => {

                // The form is one two-column group spanning both columns.
                items.AddGroup()
                        .ColCount(2)
                        .ColSpan(2)
                        .Items(groupItems =>
                        {
                            groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                            // The empty item fills the second cell so id sits alone on the first
                            // row, and the next two fields each span a full row.
                            groupItems.AddEmpty().ColSpan(1);
                            groupItems.AddSimpleFor(m => m.iddietas)
                                        .Editor(w => w.Lookup().ShowClearButton(true))
                                        .Visible(true)
                                        .ColSpan(2);
                            groupItems.AddSimpleFor(m => m.descricao)
                                        .Visible(true)
                                        .ColSpan(2);
                        });

            }));



        })
        
    );

#line default
#line hidden
            // Closes the card-body and card divs opened before the grid.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are set by injection when the page is activated; the view uses Html,
        /// typed to Dieta, for the card partial and the grid builder.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CALRAZO.Models.Dieta> Html { get; private set; }
    }
}
#pragma warning restore 1591
