/*
 * Renders a client's financial page: a script section with grid event handlers, the client card,
 * three total boxes, and a DevExtreme grid of that client's payment records. Server values reach
 * the browser two ways: Model.id goes into the new-row defaults and the grid's load URL, and the
 * totals in ViewBag.FinanceiroDTO are written as number literals into carregarValores. In the
 * browser, onEditorPrepared must first capture the popup's editors. The value-change handlers then
 * use those editors and the shared percentualDesconto to recompute valorfinal.
 */
#pragma checksum "/Views/ClientesFinanceiro/Show.cshtml" "{8829d00f-11b8-4213-878b-770e8597ac16}" "db0776eb579c497cecb8bf4ed529342d0b028eda"
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ClientesFinanceiro_Show), @"mvc.1.0.view", @"/Views/ClientesFinanceiro/Show.cshtml")]
namespace AspNetCore
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "/Views/_ViewImports.cshtml"
using CALRAZO;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Views/_ViewImports.cshtml"
using CALRAZO.Models.DTO;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "/Views/ClientesFinanceiro/Show.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// These attributes pair this page class with the checksums of its view and imports file, so a
    /// changed source can be detected.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"db0776eb579c497cecb8bf4ed529342d0b028eda", @"/Views/ClientesFinanceiro/Show.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ClientesFinanceiro_Show : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CALRAZO.Models.Cliente>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the markup in order: the Js section, the client card, the total boxes, then the
        /// grid.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 2 "/Views/ClientesFinanceiro/Show.cshtml"
  
    ViewData["Title"] = "Financeiro do Cliente";
    // data is dynamic, so members are resolved at runtime. The controller must set
    // ViewBag.FinanceiroDTO with valorPago, valorDevido and valorSaldo, or the reads in
    // carregarValores fail while rendering.
    var data = ViewBag.FinanceiroDTO;

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // The "Js" section is not written here; it is output wherever the layout renders that
            // section.
            DefineSection("Js", async() => {
                // Script state shared by the handlers: the three editor references stay null until
                // onEditorPrepared fills them. percentualDesconto holds the discount of the
                // currently chosen payment method. The document-ready block fills the total boxes
                // after the grid instance exists.
                WriteLiteral(@"
<script type=""text/javascript"">

    var height = 530;
    var dataGrid = null;
    var editorValor = null;
    var editorValorFinal = null;
    var editorMetodoPagamento = null;
    var percentualDesconto = 0;

    $(function () {
        dataGrid = $(""#grid"").dxDataGrid(""instance"");
        resizeRegisterEvent(dataGrid, height);
        carregarValores();
    });

    const onInitNewRow = (e) => {
        e.data.id = 0;
        e.data.idclientes = ");
#nullable restore
#line 27 "/Views/ClientesFinanceiro/Show.cshtml"
                      // The client's id is written as a bare JavaScript number, so every new row
                      // defaults to this client, with id 0 and both values 0.
                      Write(Model.id);

#line default
#line hidden
#nullable disable
                // Choosing a payment method resets the discount, then fetches it with a
                // synchronous GET. The handler therefore blocks until percentualDesconto is set
                // and valorfinal is recomputed from the current valor. Clearing the method sets
                // valorfinal to 0. calculaValorFinal keeps valor unless both it and the discount
                // are above 0. Example: valor 200 and discount 10 give 200 - 200 * 10 / 100 = 180.
                // Inserts and removals reload the page, because the total boxes are only filled
                // when the page is rendered.
                WriteLiteral(@";
        e.data.valor = 0;
        e.data.valorfinal = 0;
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }

    const onRowInserted = (e) => {
        location.reload();
    }

    const onRowRemoved = (e) => {
        location.reload();
    }

    const onValueChangedMetodosPagamento = (e) => {
        percentualDesconto = 0;
        editorMetodoPagamento.setValue(e.value);

        if (e.value !== null) {
            $.get(
                {
                    url: '/MetodosPagamento/GetId?Id=' + e.value,
                    async: false,
                }
            )
                .done(function (result) {
                    percentualDesconto = result.percentualdesconto;

                    var valor = editorValor.editorElement.dxNumberBox('instance').option('value');
                    calculaValorFinal(valor, percentualDesconto);
                })
                .fail(function (xhr) {
                    Notify(xhr.responseJSON, ""error"");
                });
        }
        else {
            calculaValorFinal(0, 0);
        }
    }

    const onValueChangedValorPago = (e) => {
        editorValor.setValue(e.value);
        calculaValorFinal(e.value, percentualDesconto);
    }

    const onEditorPrepared = (e) => {
        if (e.parentType === 'dataRow' && e.dataField === 'valor') {
            editorValor = e;
        }
        else if (e.parentType === 'dataRow' && e.dataField === 'valorfinal') {
            editorValorFinal = e;
        }
        else if (e.parentType === 'dataRow' && e.dataField === 'idmetodospagamento') {
            editorMetodoPagamento = e;
        }
    }

    const calculaValorFinal = (valor, percDesconto) => {
        var valorFinal = valor;

        if (valor != null && percDesconto != null) {
            if (Number.parseFloat(valor) > 0 && Number.parseFloat(percDesconto) > 0) {
                valorFinal = eval(Number.parseFloat(valor) - (Number.parseFloat(valor) * (Number.parseFloat(percDesconto) / 100)));
            }
        }

        editorValorFinal.editorElement.dxNumberBox('instance').option(""value"", valorFinal);
        editorValorFinal.setValue(valorFinal);
    }

    const carregarValores = () => {
        $(""#valorPago"").text(formatarMoeda(");
#nullable restore
#line 102 "/Views/ClientesFinanceiro/Show.cshtml"
                                      // The invariant culture forces a '.' decimal separator. A
                                      // value such as 1234.5 under a comma culture would become
                                      // formatarMoeda(1234,5), which passes two arguments.
                                      Write(Convert.ToDouble(data.valorPago).ToString(System.Globalization.CultureInfo.InvariantCulture));

#line default
#line hidden
#nullable disable
                WriteLiteral("));\r\n        $(\"#valorDevido\").text(formatarMoeda(");
#nullable restore
#line 103 "/Views/ClientesFinanceiro/Show.cshtml"
                                        // Same invariant formatting, for the amount shown in the
                                        // "Valor Gasto" box.
                                        Write(Convert.ToDouble(data.valorDevido).ToString(System.Globalization.CultureInfo.InvariantCulture));

#line default
#line hidden
#nullable disable
                WriteLiteral("));\r\n        $(\"#valorSaldo\").text(formatarMoeda(");
#nullable restore
#line 104 "/Views/ClientesFinanceiro/Show.cshtml"
                                       // Same invariant formatting, for the balance-due box.
                                       Write(Convert.ToDouble(data.valorSaldo).ToString(System.Globalization.CultureInfo.InvariantCulture));

#line default
#line hidden
#nullable disable
                WriteLiteral("));\r\n    }\r\n</script>\r\n\r\n");
            }
            );
            WriteLiteral("\r\n");
#nullable restore
#line 109 "/Views/ClientesFinanceiro/Show.cshtml"
// Shows the shared client card for the same Cliente model, above the totals.
Write(await Html.PartialAsync("~/Views/Shared/_CardCliente.cshtml", Model));

#line default
#line hidden
#nullable disable
            // Each box shows "R$ 0,00" until carregarValores replaces its text. The h3 ids must
            // match the selectors in that script.
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body pb-0 mb-0\">\r\n        <div class=\"row\">\r\n            <div class=\"col-lg-4\">\r\n");
            WriteLiteral(@"                <div class=""small-box bg-success"">
                    <div class=""inner"">
                        <h3 id=""valorPago"">R$ 0,00</h3>
                        <p>Valor Pago</p>
                    </div>
                    <div class=""icon"">
                        <i class=""fas fa-dollar-sign""></i>
                    </div>
                </div>
            </div>
            <div class=""col-lg-4"">
");
            // The valorDevido figure is shown under the label "Valor Gasto".
            WriteLiteral(@"                <div class=""small-box bg-danger"">
                    <div class=""inner"">
                        <h3 id=""valorDevido"">R$ 0,00</h3>
                        <p>Valor Gasto</p>
                    </div>
                    <div class=""icon"">
                        <i class=""fas fa-dollar-sign""></i>
                    </div>
                </div>
            </div>
            <div class=""col-lg-4"">
");
            // The valorSaldo figure is shown as the balance still to be paid.
            WriteLiteral(@"                <div class=""small-box bg-info"">
                    <div class=""inner"">
                        <h3 id=""valorSaldo"">R$ 0,00</h3>
                        <p>Saldo à Pagar</p>
                    </div>
                    <div class=""icon"">
                        <i class=""fas fa-dollar-sign""></i>
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>

<div class=""card"">
    <div class=""card-body"">
        ");
#nullable restore
#line 156 "/Views/ClientesFinanceiro/Show.cshtml"
   // The ID "grid" and the handler names must match the names in the Js section exactly, since
   // they are passed as strings. With remote operations on, paging, sorting and filtering are sent
   // to the Get URL. That URL also carries this client's id, while inserts and deletes go to the
   // Post and Delete URLs keyed by id.
   Write(Html.DevExtreme().DataGrid<CALRAZO.Models.ClienteFinanceiro>()
          .ID("grid")
          .OnDataErrorOccurred("onDataErrorOcurred")
          .OnEditorPrepared("onEditorPrepared")
          .OnInitNewRow("onInitNewRow")
          .OnRowInserted("onRowInserted")
          .OnRowRemoved("onRowRemoved")
          .Width("100%")
          .Height(new JS("windowsHeight(height)"))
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
          .Sorting(sorting => sorting
              .Mode(GridSortingMode.Multiple))
          .Export(e => e
              .Enabled(true)
              .AllowExportSelectedData(true))
          .DataSource(d => d.RemoteController()
           .Key("id")
           .LoadUrl("/ClientesFinanceiro/Get?idClientes=" + Model.id.ToString())
           .InsertUrl("/ClientesFinanceiro/Post")
           .UpdateUrl("/ClientesFinanceiro/Put")
           .DeleteUrl("/ClientesFinanceiro/Delete")
          )
          .Columns(columns => {
              // The command column offers only the delete button. Adding is done through the
              // grid's toolbar because editing allows it.
              columns.Add()
                .Type(GridCommandColumnType.Buttons)
                .Width(40)
                .Buttons(b => {
                    b.Add().Name(GridColumnButtonName.Delete);
                });
              // The id column is read-only. New rows send 0, as set in onInitNewRow.
              columns.AddFor(c => c.id).Width(80).AllowEditing(false);
              // idclientes is hidden in the grid, since every row belongs to this page's client.
              // The lookup shows the client's nome for the stored id.
              columns.AddFor(c => c.idclientes)
                .Width(200)
                .Lookup(lookup =>
                {
                    lookup.DataSource(d => d.Mvc()
                        .Controller("Clientes")
                        .LoadAction("Get")
                        .Key("id"))
                    .DisplayExpr("nome")
                    .ValueExpr("id");
                })
                .AllowEditing(false)
                .Visible(false);
              // The payment-method lookup shows descricao and stores id. That id is what
              // onValueChangedMetodosPagamento sends to MetodosPagamento/GetId.
              columns.AddFor(c => c.idmetodospagamento)
                .Width(200)
                .Lookup(lookup =>
                {
                    lookup.DataSource(d => d.Mvc()
                        .Controller("MetodosPagamento")
                        .LoadAction("Get")
                        .Key("id"))
                    .DisplayExpr("descricao")
                    .ValueExpr("id");
                })
                .AllowEditing(true)
                .Visible(true);
              // Rows load newest receipt date first by default.
              columns.AddFor(c => c.dtrecebimento).Width(160).SortOrder(SortOrder.Desc);
              columns.AddFor(c => c.valor).Width(120).Format("#,##0.00");
              columns.AddFor(c => c.valorfinal).Width(120).Format("#,##0.00");
              // Adds a trailing column bound to no field.
              columns.Add();
          })
          .Editing(editing =>
          {
              // Popup editing allows adding and deleting but not updating. The discount
              // calculation therefore only applies when a new row is entered.
              editing.Mode(GridEditMode.Popup)
                .Popup(p => p
                    .Title("Financeiro do Cliente")
                    .ShowTitle(true)
                    .Width(800)
                    .Height("auto")
                )
                .AllowAdding(true)
                .AllowUpdating(false)
                .AllowDeleting(true)
                .UseIcons(true)
                .Form(form => form.Items(items =>
                {
                    // The group uses two columns. ColSpan(2) items fill a full row, and the empty
                    // items pad rows that hold a single field.
                    items.AddGroup().ColCount(2).ColSpan(2).Items(groupItems =>
                    {
                        groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                        groupItems.AddEmpty().ColSpan(1);
                        groupItems.AddSimpleFor(m => m.idclientes)
                            .Editor(w => w.Lookup().ShowClearButton(true)).Visible(true).ColSpan(2);
                        // Changing the method triggers the discount fetch and the valorfinal
                        // recalculation.
                        groupItems.AddSimpleFor(m => m.idmetodospagamento)
                            .Editor(w => w.Lookup().ShowClearButton(true).OnValueChanged("onValueChangedMetodosPagamento")).Visible(true).ColSpan(2);
                        groupItems.AddSimpleFor(m => m.dtrecebimento)
                            .Editor(w => w.DateBox()).Visible(true).ColSpan(1);
                        groupItems.AddEmpty().ColSpan(1);
                        // Each change to valor recomputes valorfinal with the discount currently
                        // held. That discount stays 0 until a method is chosen.
                        groupItems.AddSimpleFor(m => m.valor)
                            .Editor(w => w.NumberBox().Format("#,##0.00").OnValueChanged("onValueChangedValorPago")).Visible(true).ColSpan(1);
                        // valorfinal has no change handler of its own. calculaValorFinal sets it
                        // through the reference captured in onEditorPrepared.
                        groupItems.AddSimpleFor(m => m.valorfinal)
                            .Editor(w => w.NumberBox().Format("#,##0.00")).Visible(true).ColSpan(1);
                    });
                })
                );

          })
          .Summary(s => s.TotalItems(items =>
          {
              // The footer shows sums of valor and valorfinal over the rows the grid has loaded.
              items.AddFor(m => m.valor).SummaryType(SummaryType.Sum).ValueFormat("#,#00.00").DisplayFormat("{0}");
              items.AddFor(m => m.valorfinal).SummaryType(SummaryType.Sum).ValueFormat("#,#00.00").DisplayFormat("{0}");
          })));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Properties with this attribute are filled by the framework when the page is activated,
        /// before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to Cliente, so its helpers work against the page's model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CALRAZO.Models.Cliente> Html { get; private set; }
    }
}
#pragma warning restore 1591
