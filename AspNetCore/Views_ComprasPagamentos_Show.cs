/*
 * Renders the payments page for one purchase (a Compra model). It writes inline script, a purchase
 * card partial, and a DevExtreme grid of CompraPagamento rows that loads, inserts and deletes
 * through the ComprasPagamentos controller URLs. The purchase id is used twice: in the grid's load
 * URL to filter rows, and in the script so new rows carry it. The grid refers to the script's
 * handlers by name, so the strings in the grid setup must match the JavaScript function names.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ComprasPagamentos_Show), @"mvc.1.0.view", @"/Views/ComprasPagamentos/Show.cshtml")]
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
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Html;
    using DevExpress.AspNetCore.Reporting;
    using DevExpress.XtraReports.UI;
    using DevExtreme.AspNet.Mvc;
    using CALRAZO.Models;
    #line default

    /// <summary>
    /// Records SHA1 checksums of the view source and of _ViewImports.cshtml, tying this class to
    /// those exact source contents.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"db1bcc4c7da8e601f2f9fc3dac8289ccac442258", @"/Views/ComprasPagamentos/Show.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ComprasPagamentos_Show : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Compra>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output is written in page order, so the inline script comes before the grid markup whose
        /// handlers it defines.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            ViewData["Title"] = "Compra Pagamentos";
            WriteLiteral("\r\n");
            // The Js section holds only a line break; the page's real script is written inline
            // below instead.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            });
            // dataGrid is filled in only once the document is ready, so the toolbar handlers
            // depend on that having happened. onInitNewRow sets id to 0 and idcompras to the
            // purchase id written next. For example, Model.id 15 yields "e.data.idcompras = 15;".
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var dataGrid = null;\r\n\r\n    $(function () {\r\n        dataGrid = $(\"#grid\").dxDataGrid(\"instance\");\r\n        resizeRegisterEvent(dataGrid, 320);\r\n    });\r\n\r\n    const onInitNewRow = (e) => {\r\n        e.data.id = 0;\r\n        e.data.idcompras = ");
            // The id is emitted unquoted straight into the script, so its text becomes a
            // JavaScript literal.
            Write(Model.id);
            WriteLiteral(@";
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }

    const onClickAdicionar = (e) => {
        dataGrid.addRow();
    }

    const onClickAtualizar = (e) => {
        dataGrid.refresh();
    }
</script>

");
            // The card partial gets the same Compra model, so it shows the purchase whose payments
            // are listed below.
            Write(await Html.PartialAsync("~/Views/Shared/_CardCompra.cshtml", Model));
            WriteLiteral(@"

<div class=""card"">
    <div class=""card-body"">
        ");
            // With RemoteOperations on, the grid sends its paging, sorting and filtering to the
            // load URL rather than doing them in the browser. The height is a JavaScript
            // expression run on the client, and it uses the same 320 offset as the resize
            // registration in the script.
            Write(Html.DevExtreme().DataGrid<CompraPagamento>()
                .ID("grid")
                .OnDataErrorOccurred("onDataErrorOcurred")
                .OnInitNewRow("onInitNewRow")
                .Width("100%")
                .Height(new DevExtreme.AspNet.Mvc.JS("windowsHeight(320)"))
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
                .Pager(p => p
                    .ShowPageSizeSelector(true)
                    .AllowedPageSizes(new[] { 30, 50, 100, 200 })
                )
                .FilterPanel(f => f.Visible(true))
                .HeaderFilter(h => h.Visible(true))
                .Sorting(sorting => sorting.Mode(GridSortingMode.Multiple))
                .Export(e => e
                    .Enabled(true)
                    .AllowExportSelectedData(true)
                )
                .DataSource(d => d.RemoteController()
                    .Key("id")

                    .LoadUrl("/ComprasPagamentos/Get?idCompras=" + Model.id.ToString())
                    .InsertUrl("/ComprasPagamentos/Post")
                    .UpdateUrl("/ComprasPagamentos/Put")
                    .DeleteUrl("/ComprasPagamentos/Delete")
                )
                .Columns(columns => {
                    // The command column offers only the delete button, which matches the editing
                    // rules set further down.
                    columns.Add()
                        .Type(GridCommandColumnType.Buttons)
                        .Width(40)
                        .Buttons(b => {
                            b.Add().Name(GridColumnButtonName.Delete);
                        });

                    // id is the data source key, so it is shown but never typed by the user.
                    columns.AddFor(m => m.id)
                        .Width(80)
                        .AllowEditing(false);

                    // idcompras is hidden and read-only because onInitNewRow fills it from the
                    // page's purchase.
                    columns.AddFor(m => m.idcompras)
                        .Width(100)
                        .AllowEditing(false)
                        .Visible(false);

                    columns.AddFor(m => m.dtpagamento)
                        .Width(120);

                    // "#,##0.00" groups thousands and keeps two decimals; for example, 1234.5
                    // displays as 1,234.50.
                    columns.AddFor(m => m.valor)
                        .Width(110)
                        .Format("#,##0.00");

                    // Adds a trailing column with no data field and no width set.
                    columns.Add();
                })
                .Editing(editing => {
                    editing.Mode(GridEditMode.Row);
                    editing.Popup(p => p
                        .Title("Compras Pagamentos")
                        .ShowTitle(true)
                        .Width(800)
                        .Height("auto")
                    );

                    // Payments can be added and deleted but not edited afterwards, so a wrong
                    // entry must be deleted and entered again.
                    editing.AllowAdding(true);
                    editing.AllowUpdating(false);
                    editing.AllowDeleting(true);
                    editing.UseIcons(true);
                    editing.Form(form => form
                        .Items(items => {
                            items.AddGroup()
                                .ColCount(2)
                                .ColSpan(2)
                                .Items(groupItems => {
                                    groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                                    groupItems.AddSimpleFor(m => m.idcompras).ColSpan(1);
                                    groupItems.AddSimpleFor(m => m.dtpagamento).Editor(w => w.DateBox()).Visible(true).ColSpan(1);
                                    groupItems.AddSimpleFor(m => m.valor).Editor(w => w.NumberBox().Format("#,##0.00")).Visible(true).ColSpan(1);
                                });

                        })
                    );
                })
                .Toolbar(toolbar => {
                    // The toolbar is built from two custom buttons only. "Add" calls addRow, which
                    // triggers onInitNewRow, and "refresh" reloads the rows from the load URL.
                    toolbar.Items(items => {
                        items.Add()
                            .Location(ToolbarItemLocation.After)
                            .Widget(w => w
                                .Button()
                                .Icon("add")
                                .Hint("Adicionar uma Linha")
                                .OnClick("onClickAdicionar")
                            );
                        items.Add()
                            .Location(ToolbarItemLocation.After)
                            .Widget(w => w
                                .Button()
                                .Icon("refresh")
                                .Hint("Atualizar")
                                .OnClick("onClickAtualizar")
                            );
                    });
                })
                .Summary(s => {
                    // Totals valor over the grid's data using the same number format; for example,
                    // payments of 100 and 250.5 show 350.50.
                    s.TotalItems(items => items.AddFor(m => m.valor)
                                    .SummaryType(SummaryType.Sum)
                                    .ValueFormat("#,##0.00")
                                    .DisplayFormat("{0}")
                    );
                })
            );
            // Closes the card-body and card divs opened before the grid.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998

        /// <summary>
        /// These properties are filled by the Razor runtime through RazorInject before the page
        /// executes.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to Compra, which is what lets the page pass Model to the partial and build
        /// the grid through Html.DevExtreme().
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<Compra> Html { get; private set; }
    }
}
#pragma warning restore 1591
