/*
 * Renders the page for one purchase (a `Compra` model), listing its items in an editable
 * DevExtreme data grid. `ExecuteAsync` writes its output in a fixed order. It sets the title and
 * emits an inline script that defines handlers by name. It then renders the purchase card partial
 * and finally the grid, which binds to those handlers through name strings. Item rows are loaded,
 * inserted and deleted through the `/ComprasItens` endpoints, and loading is filtered by the
 * model's `id`. The script stamps that same id onto every new row.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ComprasItens_Show), @"mvc.1.0.view", @"/Views/ComprasItens/Show.cshtml")]
#pragma checksum "/Views/ComprasItens/Show.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "5256a46a2b528e18d0dbd392034d1d4e48176045"
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "/Views/ComprasItens/Show.cshtml"
using CALRAZO.Models;

#nullable disable
#nullable restore
#line 2 "/Views/ComprasItens/Show.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable

    /// <summary>
    /// The two SHA1 checksums tie this class to the contents of `Show.cshtml` and
    /// `_ViewImports.cshtml`.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5256a46a2b528e18d0dbd392034d1d4e48176045", @"/Views/ComprasItens/Show.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ComprasItens_Show : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Compra>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page body in document order, so the script appears before the grid
        /// markup that names its handlers.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 4 "/Views/ComprasItens/Show.cshtml"
  
    // Sets the page title in `ViewData`, where other views rendered for the same request can read
    // it.
    ViewData["Title"] = "Compra Itens";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // The `Js` section only writes a newline. The real script is written into the body
            // just below, not into this section.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            }
            );
            // The script sets `dataGrid` on document ready, and the button handlers depend on that
            // variable. The same 320 passed to `resizeRegisterEvent` here is also passed to
            // `windowsHeight` for the grid height.
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var dataGrid = null;\r\n\r\n    $(function () {\r\n        dataGrid = $(\"#grid\").dxDataGrid(\"instance\");\r\n        resizeRegisterEvent(dataGrid, 320);\r\n    });\r\n\r\n    const onInitNewRow = (e) => {\r\n        e.data.id = 0;\r\n        e.data.idcompras = ");
#nullable restore
#line 28 "/Views/ComprasItens/Show.cshtml"
        // Writes the purchase id into the script as a number literal. With `Model.id` = 15, the
        // output reads `e.data.idcompras = 15;`, so each new item is tied to this purchase.
        Write(Model.id);

#line default
#line hidden
#nullable disable
            // The function names defined here must match the strings given to
            // `OnDataErrorOccurred`, `OnInitNewRow` and the toolbar `OnClick` calls, including the
            // spelling `onDataErrorOcurred`.
            WriteLiteral(";\r\n    }\r\n\r\n    const onDataErrorOcurred = (e) => {\r\n        Notify(e.error.message, \"error\");\r\n    }\r\n\r\n    const onClickAdicionar = (e) => {\r\n        dataGrid.addRow();\r\n    }\r\n\r\n    const onClickAtualizar = (e) => {\r\n        dataGrid.refresh();\r\n    }\r\n</script>\r\n\r\n");
#nullable restore
#line 43 "/Views/ComprasItens/Show.cshtml"
// Renders the purchase card above the grid, passing it the same `Compra` model.
Write(await Html.PartialAsync("~/Views/Shared/_CardCompra.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#nullable restore
#line 48 "/Views/ComprasItens/Show.cshtml"
   // The grid keys rows by `id` and leaves paging, sorting and filtering to the server because
   // `RemoteOperations` is on. Its load URL carries the purchase id, for example
   // `/ComprasItens/Get?idCompras=15`.
   Write(Html.DevExtreme().DataGrid<CompraItem>()
            .ID("grid")
            .OnDataErrorOccurred("onDataErrorOcurred")
            .OnInitNewRow("onInitNewRow")
            .Width("100%")
            .Height(new JS("windowsHeight(320)"))
            .ErrorRowEnabled(false)
            .Selection(s => s.Mode(SelectionMode.Single))
            .RemoteOperations(true)
            .AllowColumnReordering(true)
            .AllowColumnResizing(true)
            .ColumnResizingMode(ColumnResizingMode.Widget)
            .ColumnAutoWidth(false)
            .ColumnChooser(cc => cc
                .Enabled(true)
            )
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
            .DataSource(d => d
                .RemoteController()
                .Key("id")
                .LoadUrl("/ComprasItens/Get?idCompras=" + Model.id)
                .InsertUrl("/ComprasItens/Post")
                .UpdateUrl("/ComprasItens/Put")
                .DeleteUrl("/ComprasItens/Delete")
            )
            .Columns(columns =>
            {
                // A 40 px command column that holds only a Delete button, which matches the
                // editing rules below where updating is turned off.
                columns.Add()
                    .Type(GridCommandColumnType.Buttons)
                    .Width(40)
                    .Buttons(b => b.Add().Name(GridColumnButtonName.Delete))
                    ;

                // Shows the item id read-only. New rows get 0 from `onInitNewRow`.
                columns.AddFor(c => c.id)
                    .Width(80)
                    .AllowEditing(false)
                    ;

                // Keeps the owning purchase id hidden and read-only, because `onInitNewRow` fills
                // it in.
                columns.AddFor(c => c.idcompras)
                    .Width(100)
                    .AllowEditing(false)
                    .Visible(false)
                    ;

                // Stores a product id but displays the matching `descricao`. The lookup loads its
                // id/descricao pairs from `/ComprasProdutos/Get`.
                columns.AddFor(c => c.idcomprasprodutos)
                    .Width(400)
                    .Lookup(lookup => lookup
                        .DataSource(d => d.RemoteController()
                            .Key("id")
                            .LoadUrl("/ComprasProdutos/Get"))
                        .DisplayExpr("descricao")
                        .ValueExpr("id")
                    )
                    .AllowEditing(true)
                    .Visible(true)
                    ;

                // Shows quantity with thousands grouping and two decimals, so 1234.5 is displayed
                // as 1,234.50 under a comma/period culture.
                columns.AddFor(c => c.qtd)
                    .Width(120)
                   .Format("#,##0.00")
                    ;

                columns.AddFor(c => c.valor)
                    .Width(110)
                   .Format("#,##0.00")
                    ;

                // An unbound column with no field or width. It takes whatever is left of the 100%
                // grid width after the 750 px of fixed visible columns.
                columns.Add();
            })
            .Editing(editing =>
            {
                // Items can be added through a popup form and deleted, but not updated. A wrong
                // row must be deleted and added again.
                editing
                    .Mode(GridEditMode.Popup)
                    .Popup(p => p.Title("Compras Itens")
                        .ShowTitle(true).Width(800).Height("auto")
                    )
                    .AllowAdding(true)
                    .AllowUpdating(false)
                    .AllowDeleting(true)
                    .UseIcons(true)
                    .Form(form => form
                        .Items(items => items
                            .AddGroup()
                            .ColCount(2)
                            .ColSpan(2)
                            .Items(groupItems =>
                            {
                                // The form includes `id` and `idcompras`, so the values preset by
                                // `onInitNewRow` are shown in the popup.
                                groupItems.AddSimpleFor(m => m.id)
                                    .ColSpan(1);

                                groupItems.AddSimpleFor(m => m.idcompras)
                                    .ColSpan(1);

                                // Spans both form columns and uses a lookup editor with a clear
                                // button, so the product choice can be emptied.
                                groupItems.AddSimpleFor(m => m.idcomprasprodutos)
                                    .Editor(w => w.Lookup().ShowClearButton(true))
                                    .Visible(true)
                                    .ColSpan(2)
                                    ;

                                // Quantity and value editors use the same two-decimal format as
                                // their grid columns.
                                groupItems.AddSimpleFor(m => m.qtd)
                                    .Editor(w => w.NumberBox().Format("#,##0.00"))
                                    .Visible(true)
                                    .ColSpan(1);

                                groupItems.AddSimpleFor(m => m.valor)
                                    .Editor(w => w.NumberBox().Format("#,##0.00"))
                                    .Visible(true)
                                    .ColSpan(1);
                            })
                        )
                ); })//fim from editing
            .Toolbar(toolbar =>
            {
                // Both toolbar buttons are placed at the right end of the toolbar and call the
                // script functions by name.
                toolbar.Items(items =>
                {
                    // `onClickAdicionar` calls `addRow`, which opens the popup form and fires
                    // `onInitNewRow` to preset the ids.
                    items.Add()
                        .Location(ToolbarItemLocation.After)
                        .Widget(w => w.Button()
                            .Icon("add")
                            .Hint("Adicionar uma Linha")
                            .OnClick("onClickAdicionar")
                        );
                    // `onClickAtualizar` calls `refresh`, which reloads the grid data.
                    items.Add()
                        .Location(ToolbarItemLocation.After)
                        .Widget(w => w.Button()
                            .Icon("refresh")
                            .Hint("Atualizar")
                            .OnClick("onClickAtualizar")
                        );
                });
            })
            .Summary(s => s
                .TotalItems(items => items
                    .AddFor(m => m.valor).SummaryType(SummaryType.Sum)
                    .ValueFormat("#,##0.00")
                    .DisplayFormat("{0}")
                )
            )
    ); //fim Html.DevExtreme
#line default
#line hidden
#nullable disable
            // Closes the card body and card that wrap the grid.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are set by injection before the page runs.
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
        /// Typed to `Compra`, so `Model` and the `DevExtreme()` and `PartialAsync` calls above all
        /// work against the purchase model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<Compra> Html { get; private set; }
    }
}
#pragma warning restore 1591
