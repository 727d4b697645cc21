/*
 * Renders a products page with a DevExtreme DataGrid of CompraProduto rows, inside a card.
 * ExecuteAsync sets the page title, defines an almost empty "Js" section, and writes an inline
 * script and then the grid markup, in that order. The grid refers to the script's handlers
 * onInitNewRow and onDataErrorOcurred by name, so those strings must match the function names in
 * the script exactly. Loading, inserting, updating and deleting all go through the ComprasProdutos
 * controller actions Get, Post, Put and Delete, with "id" as the row key, and rows are edited in a
 * popup form.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ComprasProdutos_Index), @"mvc.1.0.view", @"/Views/ComprasProdutos/Index.cshtml")]
namespace AspNetCore
{
    #line 1 "/Views/ComprasProdutos/Index.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 2 "/Views/ComprasProdutos/Index.cshtml"
    
    #line default
    #line hidden
    #line 3 "/Views/ComprasProdutos/Index.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    #line 4 "/Views/ComprasProdutos/Index.cshtml"
    using System.Text.Encodings.Web;
    
    #line default
    #line hidden
    #line 5 "/Views/ComprasProdutos/Index.cshtml"
    using System.Threading.Tasks;
    
    #line default
    #line hidden
    #line 6 "/Views/ComprasProdutos/Index.cshtml"
    using DevExpress.AspNetCore;
    
    #line default
    #line hidden
    #line 7 "/Views/ComprasProdutos/Index.cshtml"
    using CALRAZO;
    
    #line default
    #line hidden
    #line 8 "/Views/ComprasProdutos/Index.cshtml"
    using CALRAZO.Models;
    
    #line default
    #line hidden
    #line 9 "/Views/ComprasProdutos/Index.cshtml"
    
    #line default
    #line hidden
    #line 10 "/Views/ComprasProdutos/Index.cshtml"
    using Microsoft.Extensions.Configuration;
    
    #line default
    #line hidden
    #line 11 "/Views/ComprasProdutos/Index.cshtml"
    using Microsoft.Extensions.DependencyInjection;
    
    #line default
    #line hidden
    #line 12 "/Views/ComprasProdutos/Index.cshtml"
    using Microsoft.Extensions.Options;
    
    #line default
    #line hidden
    #line 13 "/Views/ComprasProdutos/Index.cshtml"
    
    #line default
    #line hidden
    #line 14 "/Views/ComprasProdutos/Index.cshtml"
    
    #line default
    #line hidden
    #line 15 "/Views/ComprasProdutos/Index.cshtml"
    
    #line default
    #line hidden
    #line 16 "/Views/ComprasProdutos/Index.cshtml"
    
    #line default
    #line hidden
    #line 17 "/Views/ComprasProdutos/Index.cshtml"
    using DevExpress.XtraReports.UI;
    
    #line default
    #line hidden
    #line 18 "/Views/ComprasProdutos/Index.cshtml"
    using DevExtreme.AspNet.Data;
    
    #line default
    #line hidden
    #line 19 "/Views/ComprasProdutos/Index.cshtml"
    using DevExtreme.AspNet.Mvc;
    
    #line default
    #line hidden
    #line 20 "/Views/ComprasProdutos/Index.cshtml"
    using Microsoft.AspNetCore.Mvc;
    
    #line default
    #line hidden
    #line 21 "/Views/ComprasProdutos/Index.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    #line 22 "/Views/ComprasProdutos/Index.cshtml"
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    
    #line default
    #line hidden
    #line 23 "/Views/ComprasProdutos/Index.cshtml"
    using Microsoft.AspNetCore.Razor.TagHelpers;
    
    #line default
    #line hidden
    /// <summary>
    /// These attributes record SHA1 checksums of the view and of _ViewImports.cshtml, naming the
    /// source files this class is tied to.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"f16be661d7cf3f20927ae9852e365db06e1bd1c2", @"/Views/ComprasProdutos/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ComprasProdutos_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The title goes into ViewData, where a layout page can read it; the page itself does
            // not write it.
            ViewData["Title"] = "Produtos";

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            // The "Js" section holds only a line break. The script below is written straight into
            // the page body, not into this section.
            DefineSection("Js", async() => {
                
            #line default
            #line hidden
                WriteLiteral("\r\n");
            }
            );
            // The script uses $(function ...) so it fetches the grid instance only after the DOM
            // is ready, when the #grid element written below exists. The 220 passed to
            // resizeRegisterEvent matches the windowsHeight(220) offset in the grid's height.
            // onInitNewRow gives each new row id 0 and sets idempresas from pEmpresa.id, so the
            // company is filled in even though that column is hidden in the grid. pEmpresa,
            // resizeRegisterEvent and Notify must exist as globals when these handlers run, or the
            // browser throws a ReferenceError.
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
");
            // This opens the card wrapper, and the closing literal at the end of ExecuteAsync
            // closes it.
            WriteLiteral("\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
            // With RemoteOperations(true), paging, sorting and filtering are sent to the Get
            // action rather than done in the browser. The height is a JS expression that runs in
            // the browser. ErrorRowEnabled(false) turns off the grid's own error row, so data
            // errors appear only through onDataErrorOcurred and Notify. The pager starts at 30
            // rows, which matches PageSize(30).
            Write(
#line 32 "/Views/ComprasProdutos/Index.cshtml"
         Html.DevExtreme().DataGrid<CompraProduto>()
            .ID("grid")
            .OnDataErrorOccurred("onDataErrorOcurred")
            .OnInitNewRow("onInitNewRow")
            .Width("100%")
            .Height(new JS("windowsHeight(220)"))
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
            .Pager(p => p.ShowPageSizeSelector(true).AllowedPageSizes(new[] { 30, 50, 100, 200 }))
            .FilterPanel(f => f.Visible(true))
            .HeaderFilter(h => h.Visible(true))
            .Sorting(sorting => sorting.Mode(GridSortingMode.Multiple))
            .Export(e => e.Enabled(true).AllowExportSelectedData(true))
            .DataSource(ds => ds.Mvc().Controller("ComprasProdutos").Key("id").LoadAction("Get").InsertAction("Post").UpdateAction("Put").DeleteAction("Delete"))
            .Columns(columns =>
            {
                // An 80-pixel command column holds only the Edit and Delete buttons. Adding a row
                // uses the grid's own add control, because AllowAdding is set.
                columns.Add().Type(GridCommandColumnType.Buttons).Width(80).Buttons(b =>
                {
                    b.Add().Name(GridColumnButtonName.Edit);
                    b.Add().Name(GridColumnButtonName.Delete);
                });
                // id is shown but cannot be edited in the grid, and new rows start at 0 from
                // onInitNewRow.
                columns.AddFor(c => c.id).Width(80).AllowEditing(false);
                // The company column gets its lookup list from Empresas/Get, keyed on id, and
                // shows razaosocial in place of the raw id. It is hidden and cannot be edited in
                // grid cells.
                columns.AddFor(c => c.idempresas).Width(200).Lookup(lookup =>
                {
                    lookup.DataSource(d => d.Mvc().Controller("Empresas").LoadAction("Get").Key("id")).DisplayExpr("razaosocial").ValueExpr("id");
                }).AllowEditing(false).Visible(false);
                columns.AddFor(c => c.descricao).Width(400);
            })
            .Editing(editing =>
            {
                // Editing happens in a popup of 800 pixels by automatic height, titled "Produtos".
                editing.Mode(GridEditMode.Popup);
                editing.Popup(p => p.Title("Produtos").ShowTitle(true).Width(800).Height("auto"));
                editing.AllowAdding(true);
                editing.AllowUpdating(true);
                editing.AllowDeleting(true);
                editing.UseIcons(true);
                editing.Form(form => form.Items(items =>
                {

                    // The group has two columns. id takes one cell, and the empty item fills the
                    // other, so idempresas and descricao, at ColSpan 2, each get a full-width row.
                    items.AddGroup()
                        .ColCount(2)
                        .ColSpan(2)
                        .Items(groupItems =>
                        {
                            groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                            groupItems.AddEmpty().ColSpan(1);
                            // In the popup form, idempresas uses a Lookup editor with a clear
                            // button, so the field can be emptied.
                            groupItems.AddSimpleFor(m => m.idempresas).Editor(w => w.Lookup().ShowClearButton(true)).Visible(true).ColSpan(2);
                            groupItems.AddSimpleFor(m => m.descricao).Visible(true).ColSpan(2);

                        });
                }));
            })
    );

            
            #line default
            #line hidden
            // This closes the card-body and card divs opened before the grid.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor runtime sets these [RazorInject] properties when it activates the page. Html
        /// is the helper the grid builder above extends through DevExtreme().
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
