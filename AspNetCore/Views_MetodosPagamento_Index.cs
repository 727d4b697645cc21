/*
 * Renders the payment-methods registration page: it sets the page title, defines a nearly empty
 * "Js" section, writes an inline script, and then writes a DevExtreme data grid for
 * MetodoPagamento inside a card. The grid loads, inserts, updates and deletes through the
 * MetodosPagamento controller's Get, Post, Put and Delete actions, and sends paging, sorting and
 * filtering to the server. The grid options refer to the script's functions by name, so those
 * functions are global and must exist before the grid raises its events. The injected helper
 * properties are set before ExecuteAsync runs, and Html builds the grid.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_MetodosPagamento_Index), @"mvc.1.0.view", @"/Views/MetodosPagamento/Index.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using DevExtreme.AspNet.Mvc;
    using DevExtreme.AspNet.Data;

    #line 1 "H:\CALRAZO.Main.Cont\CALRAZO.Views\Views\MetodosPagamento\Index.cshtml"
    using System.Threading.Tasks;

    #line default
    #line hidden
    #line 2 "H:\CALRAZO.Main.Cont\CALRAZO.Views\Views\MetodosPagamento\Index.cshtml"
    using CALRAZO.Models

    #line default
    #line hidden
    ;
    #line 3 "H:\CALRAZO.Main.Cont\CALRAZO.Views\Views\MetodosPagamento\Index.cshtml"

    #line default
    #line hidden

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"f770c460f1b9b454cd9e68da8fb85287a828bbe1", @"/Views/MetodosPagamento/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_MetodosPagamento_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly in source order. Nothing is awaited, so the returned task is
        /// already complete when the method returns.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            ViewData["Title"] = "Cadastro de Métodos de Pagamento";
WriteLiteral("\r\n");
            // The Js section holds only a line break, so the script below goes into the page body
            // rather than into this section.
            DefineSection("Js", async() => {
WriteLiteral("\r\n");
            }
            );
// When the DOM is ready, the script finds the grid by its "grid" id and registers resizing with
// 220, the same offset the grid's windowsHeight(220) height uses. onInitNewRow gives each new row
// id 0 and the company id from the global pEmpresa, which must already be defined when a row is
// added. onDataErrorOcurred shows server errors through Notify, because the grid's own error row
// is turned off.
WriteLiteral(@"
<script type=""text/javascript"">
    var dataGrid = null;

    $(function () {
        dataGrid = $(""#grid"").dxDataGrid(""instance"");
        resizeRegisterEvent(dataGrid, 220);
    });

    const onInitNewRow = (e) => {
        e.data.id = 0;
        e.data.idempresas = pEmpresa.id;
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }
</script>

<div class=""card"">
    <div class=""card-body"">
        ");
                // Key("id") tells the grid which field identifies a row when it sends Put and
                // Delete requests. Multiple selection together with AllowExportSelectedData lets
                // the user export only the checked rows.
                Write(
#line 27 "H:\CALRAZO.Main.Cont\CALRAZO.Views\Views\MetodosPagamento\Index.cshtml"
   Html.DevExtreme().DataGrid<MetodoPagamento>()
        .ID("grid")                
        .OnDataErrorOccurred("onDataErrorOcurred")
        .OnInitNewRow("onInitNewRow")
        .Width("100%")
        .Height(new JS("windowsHeight(220)"))
        .ErrorRowEnabled(false)
        .Selection(s => s.Mode(SelectionMode.Multiple))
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
        .Pager(p => p
            .ShowPageSizeSelector(true)
            .AllowedPageSizes(new[] { 30, 50, 100, 200 })
        )
        .FilterPanel(f => f.Visible(true))
        .HeaderFilter(h => h.Visible(true))
        .Sorting(sorting => sorting
            .Mode(GridSortingMode.Multiple)
        )
        .Export(e => e
            .Enabled(true)
            .AllowExportSelectedData(true)
        )
        .DataSource(d => d.Mvc()
            .Controller("MetodosPagamento")
            .Key("id")
            .LoadAction("Get")
            .InsertAction("Post")
            .UpdateAction("Put")
            .DeleteAction("Delete")
        )
        .Columns(columns => {
            // A fixed 80-wide command column that holds only the edit and delete buttons.
            columns.Add()
                .Type(GridCommandColumnType.Buttons)
                .Width(80)
                .Buttons(b =>
                {
                    b.Add().Name(GridColumnButtonName.Edit);
                    b.Add().Name(GridColumnButtonName.Delete);
                });
            // id is read-only in the grid, so new rows keep the 0 that onInitNewRow assigns.
            columns.AddFor(c => c.id)
                .Width(80)
                .AllowEditing(false);
            // Hidden and not editable in the grid. The lookup loads Empresas by id and displays
            // razaosocial in place of the stored number.
            columns.AddFor(c => c.idempresas)
                .Width(200)
                .Lookup(lookup => lookup
                    .DataSource(d => d.Mvc()
                        .Controller("Empresas")
                        .LoadAction("Get")
                        .Key("id"))
                    .DisplayExpr("razaosocial")
                    .ValueExpr("id")
                )
                .AllowEditing(false)
                .Visible(false);
            columns.AddFor(c => c.descricao)
                .Width(400);
            // Two fixed decimals with a thousands separator, so 1234.5 displays as 1,234.50. The
            // form editor below uses the same pattern.
            columns.AddFor(c => c.percentualdesconto)
                .Width(110)
                .Format("#,##0.00");
            // An unbound column with no width. With auto width off, it fills the space left after
            // the fixed-width columns.
            columns.Add();
         })
        .Editing(editing => editing
            .Mode(GridEditMode.Popup)
            .Popup(p => {
                // The popup height is "auto", so it sizes to the form, while its width stays fixed
                // at 800.
                p.Title("Métodos de Pagamento")
                 .ShowTitle(true)
                 .Width(800)
                 .Height("auto");
            })
            .AllowAdding(true)
            .AllowUpdating(true)
            .AllowDeleting(true)
            .UseIcons(true)
            .Form(form => form
                .Items(items =>
                {
                    // A two-column group where each span adds up to 2 per row: id plus an empty
                    // cell, then idempresas across both columns, then descricao across both, then
                    // percentualdesconto plus an empty cell.
                    items.AddGroup().ColCount(2).ColSpan(2)
                         .Items(groupItems =>
                         {
                             groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                             groupItems.AddEmpty().ColSpan(1);
                             // The company field appears in the popup with a clearable lookup
                             // editor, even though its grid column is hidden.
                             groupItems.AddSimpleFor(m => m.idempresas)
                                 .Editor(w => w.Lookup().ShowClearButton(true)).Visible(true)
                                 .ColSpan(2);
                             groupItems.AddSimpleFor(m => m.descricao)
                                 .Visible(true)
                                 .ColSpan(2);
                             groupItems.AddSimpleFor(m => m.percentualdesconto)
                                 .Editor(w => w.NumberBox().Format("#,##0.00")).Visible(true)
                                 .ColSpan(1);
                             groupItems.AddEmpty().ColSpan(1);

                         });
                }))
        )

#line default
#line hidden
                );
// Closes the card-body and card divs that were opened in the literal before the grid.
WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected properties supply the helpers the page uses; Html is the one that builds
        /// the grid above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
