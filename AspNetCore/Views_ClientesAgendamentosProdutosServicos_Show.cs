/*
 * Renders the product and service list for one client appointment. The client model and the
 * appointment from ViewBag fill two partial cards and a DevExtreme grid, which loads, inserts and
 * deletes rows through the ClientesAgendamentosProdutosServicos endpoints. Inline script handlers
 * link the popup form editors: onEditorPrepared stores each editor, choosing a product fetches its
 * price, and any change to the price or discount recomputes the final value. ExecuteAsync writes
 * the output in page order, and the appointment id it reads early is used in both the script and
 * the grid load URL.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ClientesAgendamentosProdutosServicos_Show), @"mvc.1.0.view", @"/Views/ClientesAgendamentosProdutosServicos/Show.cshtml")]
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
    using Microsoft.Extensions.Configuration;
    using DevExpress.AspNetCore;
    using DevExpress.XtraReports.UI;
    using DevExpress.AspNetCore.Reporting;
    using CALRAZO;
    using CALRAZO.Models;
    using DevExtreme.AspNet.Mvc;
#nullable restore
#line 1 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Views/_ViewImports.cshtml"
using System.Linq;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Views/_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Views/_ViewImports.cshtml"
using System;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/Views/_ViewImports.cshtml"
using Microsoft.Extensions.Configuration;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/Views/_ViewImports.cshtml"
using CALRAZO;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"12836a6fc757678f92031a3854ad9d7e40a1a3ac", @"/Views/ClientesAgendamentosProdutosServicos/Show.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ClientesAgendamentosProdutosServicos_Show : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CALRAZO.Models.Cliente>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 8 "/Views/ClientesAgendamentosProdutosServicos/Show.cshtml"
  
    // The cast gives null when ViewBag has no ClienteAgendamento, and every later
    // clienteAgendamento.id then throws a NullReferenceException. A value of another type throws
    // InvalidCastException here instead.
    var clienteAgendamento = (CALRAZO.Models.ClienteAgendamento)ViewBag.ClienteAgendamento;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/Views/ClientesAgendamentosProdutosServicos/Show.cshtml"
  
    // Stores the page heading under the Title key of ViewData, which is shared with the layout and
    // partials for this request.
    ViewData["Title"] = "Produtos/Serviços do Agendamento";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // The Js section holds only a line break. The script that follows is written straight
            // into the body, so it runs before the grid markup below it exists and reaches the
            // grid only through the jQuery ready callback.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            }
            );
            // The editor variables start as null and are filled by onEditorPrepared when the popup
            // opens. The value-changed handlers call methods on them, so they depend on that
            // having happened first. The same 435 is passed to both resizeRegisterEvent and the
            // grid's windowsHeight height expression, so the two stay in step.
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n    var editorValor = null;\r\n    var editorValorFinal = null;\r\n    var editorDesconto = null;\r\n    var editorProdutoServico = null;\r\n    var editorSessaoInicial = null;\r\n    var dataGrid = null;\r\n\r\n    $(function () {\r\n        dataGrid = $(\"#grid\").dxDataGrid(\"instance\");\r\n        resizeRegisterEvent(dataGrid, 435);\r\n    });\r\n\r\n    const onInitNewRow = (e) => {\r\n        e.data.id = 0;\r\n        e.data.idclientesagendamentos = ");
#nullable restore
#line 24 "/Views/ClientesAgendamentosProdutosServicos/Show.cshtml"
                               // The appointment id is written into the script as a bare number
                               // literal. Every row added from this page is therefore tied to the
                               // appointment being shown, and new rows also start with id 0 and
                               // sessaoinicial false.
                               Write(clienteAgendamento.id);

#line default
#line hidden
#nullable disable
            // The handler names in this script must match the strings given to
            // OnDataErrorOccurred, OnInitNewRow, OnEditorPrepared and the OnValueChanged options
            // in the grid setup, misspellings included. Choosing a product sends a GET that waits
            // for its reply and puts the product price into the valor number box; that box's own
            // handler then recomputes the final value. An empty price or discount counts as 0
            // through the || 0 fallback, so a price of 80 with an empty discount gives 80.
            WriteLiteral(@";
        e.data.sessaoinicial = false;
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }

    const onValueChangedProdutoServico = (e) => {
        editorProdutoServico.setValue(e.value);

        $.get(
            {
                url: '/ProdutosServicos/GetId?Id=' + e.value,
                async: false,
            }
        )
            .done(function (result) {
                editorValor.editorElement.dxNumberBox('instance').option(""value"", result.valor);
            })
            .fail(function (xhr) {
                Notify(xhr.responseJSON, ""error"");
            });
    }

    var valorSetado = 0;

    const onValueChangedValor = (e) => {
        editorValor.setValue(e.value);
        valorSetado = e.value;
        onValueChangedDesconto({ value: editorDesconto.editorElement.dxNumberBox('instance').option(""value"") });
    }

    const onValueChangedDesconto = (e) => {
        editorDesconto.setValue(e.value);

        var valorFinal =  eval(Number.parseFloat(valorSetado || 0) - Number.parseFloat(e.value || 0))

        editorValorFinal");
            // The final price is written both to the number box widget and to the form value, so
            // what is shown and what gets posted agree. It is recalculated when the discount or the
            // price changes. For example, a price of 150.00 with a discount of 20.00 gives 130.00.
            WriteLiteral(@".editorElement.dxNumberBox('instance').option(""value"", valorFinal);
        editorValorFinal.setValue(valorFinal);
    }

    const onEditorPrepared = (e) => {
        if (e.parentType === 'dataRow' && e.dataField === 'valor') {
            editorValor = e;
            valorSetado = e.value;
        }
        else if (e.parentType === 'dataRow' && e.dataField === 'valorfinal') {
            editorValorFinal = e;
        }
        else if (e.parentType === 'dataRow' && e.dataField === 'desconto') {
            editorDesconto = e;
        }
        else if (e.parentType === 'dataRow' && e.dataField === 'idprodutosservicos') {
            editorProdutoServico = e;
        }
        else if (e.parentType === 'dataRow' && e.dataField === 'sessaoinicial') {
            editorSessaoInicial = e;
        }
    }

</script>

");
#nullable restore
#line 98 "/Views/ClientesAgendamentosProdutosServicos/Show.cshtml"
// Shows the client card for the page model of type Cliente.
Write(await Html.PartialAsync("~/Views/Shared/_CardCliente.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 99 "/Views/ClientesAgendamentosProdutosServicos/Show.cshtml"
// Shows the appointment card for the appointment taken from ViewBag, so both cards appear above
// the grid.
Write(await Html.PartialAsync("~/Views/Shared/_CardAgendamento.cshtml", clienteAgendamento));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#nullable restore
#line 103 "/Views/ClientesAgendamentosProdutosServicos/Show.cshtml"
   // RemoteOperations(true) leaves paging, sorting and filtering to the Get endpoint, which also
   // receives the appointment id in its query string. Key("id") names the field that the delete
   // request uses to pick the row. Only load, insert and delete URLs are given, which matches
   // AllowUpdating(false) further down.
   Write(Html.DevExtreme().DataGrid<ClienteAgendamentoProdutoServico>()
                    .ID("grid")
                    .OnDataErrorOccurred("onDataErrorOcurred")
                    .OnInitNewRow("onInitNewRow")
                    .OnEditorPrepared("onEditorPrepared")
                    .Width("100%")
                    .Height(new JS("windowsHeight(435)"))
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
                    .Export(e => e
                            .Enabled(true)
                            .AllowExportSelectedData(true)
                        )
                    .DataSource(d => d.RemoteController().Key("id")
                        .LoadUrl("/ClientesAgendamentosProdutosServicos/Get?idClientesAgendamentos=" + clienteAgendamento.id.ToString())
                        .InsertUrl("/ClientesAgendamentosProdutosServicos/Post")
                        .DeleteUrl("/ClientesAgendamentosProdutosServicos/Delete")
                    )
                    .Columns(columns => {
                        // This command column holds only a delete button, because rows cannot be
                        // edited in place.
                        columns.Add()
                                .Type(GridCommandColumnType.Buttons)
                                .Width(40)
                                .Buttons(b => b.Add().Name(GridColumnButtonName.Delete));

                        // The id column is shown but cannot be edited; new rows send 0, set by
                        // onInitNewRow.
                        columns.AddFor(c => c.id)
                            .Width(80)
                            .AllowEditing(false);

                        // The parent appointment id is hidden and not editable in the grid. Its
                        // value comes from onInitNewRow, not from the user.
                        columns.AddFor(c => c.idclientesagendamentos)
                            .Width(100)
                            .AllowEditing(false)
                            .Visible(false);

                        // The lookup loads products and services from the ProdutosServicos Get
                        // action, stores their id and shows their descricao.
                        columns.AddFor(c => c.idprodutosservicos)
                            .Width(300)
                            .Lookup(lookup => lookup.DataSource(d => d.Mvc().Controller("ProdutosServicos").LoadAction("Get").Key("id")).DisplayExpr("descricao").ValueExpr("id"))
                            .AllowEditing(true)
                            .Visible(true);

                        // The #,##0.00 format adds thousands separators and two decimals, so
                        // 1234.5 is shown as 1,234.50; desconto and valorfinal use the same
                        // format.
                        columns.AddFor(c => c.valor)
                            .Width(140)
                            .Format("#,##0.00");

                        columns.AddFor(c => c.desconto)
                            .Width(140)
                            .Format("#,##0.00");

                        columns.AddFor(c => c.valorfinal)
                            .Width(140)
                            .Format("#,##0.00");

                        columns.AddFor(c => c.sessaoinicial)
                            .Width(140)
                            .Visible(true);

                        // Adds a final column that is bound to no field.
                        columns.Add();
                    })
                    .Editing(editing => {
                        // Rows are added in a popup form 800 wide, with its height set to fit the
                        // content.
                        editing.Mode(GridEditMode.Popup);
                        editing.Popup(p => {
                            p.Title("Produtos/Serviços do Agendamento");
                            p.ShowTitle(true);
                            p.Width(800);
                            p.Height("auto");
                        });

                        // With adding and deleting allowed and updating turned off, a wrong row is
                        // deleted and added again instead of being changed.
                        editing.AllowAdding(true);
                        editing.AllowUpdating(false);
                        editing.AllowDeleting(true);
                        editing.UseIcons(true);

                        editing.Form(form => {
                            form.Items(items => {
                                // The group has two columns and each line of items fills both: id
                                // and parent id, the product across two columns, sessaoinicial
                                // with a blank item, valor and desconto, and valorfinal with a
                                // blank item.
                                items.AddGroup()
                                    .ColCount(2)
                                    .ColSpan(2)
                                    .Items(groupItems => {
                                        groupItems.AddSimpleFor(m => m.id)
                                            .ColSpan(1);

                                        groupItems.AddSimpleFor(m => m.idclientesagendamentos)
                                            .ColSpan(1);

                                        // The clear button lets the product be unset, and any
                                        // change goes to onValueChangedProdutoServico, which
                                        // fetches the price.
                                        groupItems.AddSimpleFor(m => m.idprodutosservicos)
                                            .Editor(w => w.Lookup()
                                                    .ShowClearButton(true)
                                                    .OnValueChanged("onValueChangedProdutoServico")
                                                    )
                                            .Visible(true)
                                            .ColSpan(2);

                                        groupItems.AddSimpleFor(m => m.sessaoinicial)
                                            .Editor(w => w.CheckBox()
                                        )
                                            .ColSpan(1);

                                        groupItems.AddEmpty()
                                            .ColSpan(1);

                                        // onValueChangedValor stores the new price in valorSetado
                                        // and recomputes the final value using the discount
                                        // currently in its box.
                                        groupItems.AddSimpleFor(m => m.valor)
                                            .Editor(w => w.NumberBox()
                                                            .Format("#,##0.00")
                                                            .OnValueChanged("onValueChangedValor")
                                                            )
                                            .Visible(true)
                                            .ColSpan(1);

                                        // onValueChangedDesconto subtracts the discount from
                                        // valorSetado. For example, a price of 80 with a discount
                                        // of 5 gives a final value of 75.
                                        groupItems.AddSimpleFor(m => m.desconto)
                                            .Editor(w => w.NumberBox()
                                                            .Format("#,##0.00")
                                                            .OnValueChanged("onValueChangedDesconto")
                                                            )
                                            .Visible(true)
                                            .ColSpan(1);

                                        // The final value has no handler of its own. Anything
                                        // typed here is replaced the next time the price or the
                                        // discount changes.
                                        groupItems.AddSimpleFor(m => m.valorfinal)
                                            .Editor(w => w.NumberBox()
                                                            .Format("#,##0.00")
                                                            )
                                            .Visible(true)
                                            .ColSpan(1);

                                        groupItems.AddEmpty()
                                            .ColSpan(1);

                                    });
                            });
                        });
                    })
                    .Summary(s => s.TotalItems(items => {
                        // The totals row sums each money column; for example, rows with final
                        // values of 130 and 75 show a total of 205.00 under valorfinal.
                        items.AddFor(m => m.valor)
                                .SummaryType(SummaryType.Sum)
                                .ValueFormat("#,##0.00")
                                .DisplayFormat("{0}");

                        items.AddFor(m => m.desconto)
                                .SummaryType(SummaryType.Sum)
                                .ValueFormat("#,##0.00")
                                .DisplayFormat("{0}");

                        items.AddFor(m => m.valorfinal)
                                .SummaryType(SummaryType.Sum)
                                .ValueFormat("#,##0.00")
                                .DisplayFormat("{0}");

                    }))
        );

#line default
#line hidden
#nullable disable
            // Closes the card-body and card divs opened before the grid.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The RazorInject properties are set by the framework before the page runs. Html is typed
        /// to the Cliente model, which lets the page call Html.PartialAsync and Html.DevExtreme().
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CALRAZO.Models.Cliente> Html { get; private set; }
    }
}
#pragma warning restore 1591
