/*
 * Renders the appointments page for one Cliente: a title, the client card, a grid of that client's
 * appointments, and a grid of products and services for the appointment picked in the first grid.
 * The inline script comes before both grids and declares the handlers that the grid options name
 * as strings, so those names must match its const declarations. Picking an appointment row stores
 * its id in idClientesAgendamentoSelecionado and refreshes the second grid, whose loading hook
 * adds that id to every load filter. New appointments take the client id, which is written from
 * the model into the script.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ClientesAgendamentos_Shown), @"mvc.1.0.view", @"/Views/ClientesAgendamentos/Shown.cshtml")]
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
#line 1 "568c5018c70d1830ac9a8500d22e0b6e924159fa"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#line 2 "568c5018c70d1830ac9a8500d22e0b6e924159fa"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#line 3 "568c5018c70d1830ac9a8500d22e0b6e924159fa"
using Microsoft.AspNetCore.Razor.TagHelpers;

#line default
#line hidden
using DevExtreme.AspNet.Mvc;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8f3bc98df045aaaee966d28079379467d14aff9e", @"/Views/ClientesAgendamentos/Shown.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ClientesAgendamentos_Shown : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CALRAZO.Models.Cliente>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in document order: the title into ViewData, an almost empty Js section,
        /// the script, the client card partial, then the appointments grid and the products grid.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#line 3 "/Views/ClientesAgendamentos/Shown.cshtml"
  
    ViewData["Title"] = "Agendamentos do Cliente";

#line default
#line hidden
            WriteLiteral("\r\n");
            // The Js section holds only a line break, so the script that follows is part of the
            // page body and not of this section.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            }
            );
            // The discount is a fixed amount subtracted from valorSetado, for example 150.00 -
            // 20.00 = 130.00 in valorfinal. valorSetado takes the row's price when its editor is
            // prepared and follows onValueChangedValor, which also recomputes valorfinal; an empty
            // price or discount counts as zero. Setting the price editor's value from the product
            // lookup fires onValueChangedValor, which refreshes valorSetado. The editor variables stay null until onEditorPreparedCAPS has run for
            // an open edit form.
            WriteLiteral(@"
<script type=""text/javascript"">
    var idPerguntaSelecionado = null;
    var valorSetado = 0;
    var idClientesAgendamentoSelecionado = null;

    var dataGridCA = null;
    var dataGridCAPS = null;
    var heightGridCA = 600;
    var heightGridCAPS = 600;

    var editorValor = null;
    var editorValorFinal = null;
    var editorDesconto = null;
    var editorProdutoServico = null;
    var editorSessaoInicial = null;

    $(function () {
        dataGridCA = $(""#gridClienteAgendamento"").dxDataGrid(""instance"");
        dataGridCAPS = $(""#gridClienteAgendamentoProdutoServico"").dxDataGrid(""instance"");
        resizeRegisterEvent(dataGridCA, heightGridCA);
        resizeRegisterEvent(dataGridCAPS, heightGridCAPS);
    });

    const onInitNewRowCA = (e) => {
        e.data.id = 0;
        e.data.idclientes = ");
            // The model's id is written into the script as a plain number, so every appointment
            // added here belongs to this client. The first grid loads with the same id, so a new
            // row matches the grid's own filter.
            Write(Model.id);
            // onInitNewRowCAPS links a new item to the selected appointment, or to null if no
            // appointment is selected. onValueChangedProdutoServico fetches the product with async
            // set to false, so the price is in place before the handler returns. It puts
            // result.valor into the price box, whose change handler then recomputes valorfinal.
            // dtsCAPSLoading keeps any filter the user set. For example, a filter f becomes [f,
            // "and", ["idclientesagendamentos", "=", 7]] when appointment 7 is selected.
            WriteLiteral(@";
        e.data.dtinicial = new Date();
        e.data.dtfinal = new Date();
    }

    const onInitNewRowCAPS = (e) => {
        e.data.id = 0;
        e.data.idclientesagendamentos = idClientesAgendamentoSelecionado;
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

    const onValueChangedValor = (e) => {
        editorValor.setValue(e.value);
        valorSetado = e.value;
        onValueChangedDesconto({ value: editorDesconto.editorElement.dxNumberBox('instance').option(""value"") });
    }

    const onValueChangedDesconto = (e) => {
        editorDesconto.setValue(e.value);

        var valorFinal = eval(Number.parseFloat(valorSetado || 0) - Number.parseFloat(e.value || 0))

        editorValorFinal.editorElement.dxNumberBox('instance').option(""value"", valorFinal);
        editorValorFinal.setValue(valorFinal);
    }

    const onEditorPreparedCAPS = (e) => {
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

    const dtsCAPSLoading = (e) => {
        if (e.filter == undefined) {
            e.filter = [""idclientesagendamentos"", ""="", idClientesAgendamentoSelecionado];
        } else {
            var filternew = [e.filter, ""and"", [""idclientesagendamentos"", ""="", idClientesAgendamentoSelecionado]];

            e.filter = filternew;
        }
    }

    const onSelectionChangedCA = (e) => {
        idClientesAgendamentoSelecionado = e.selectedRowsData.length > 0 ? e.selectedRowsData[0].id : null;
        dataGridCAPS.refresh();
    }
</script>

");
#line 68 "/Views/ClientesAgendamentos/Shown.cshtml"
// Shows the client card for the same Cliente model above both grids.
Write(await Html.PartialAsync("~/Views/Shared/_CardCliente.cshtml", Model));

#line default
#line hidden
            WriteLiteral(@"

<div class=""card"">
    <div class=""card-header"">
        <h5>Horários</h5>
    </div>
    <div class=""card-body"">
        ");
#line 74 "/Views/ClientesAgendamentos/Shown.cshtml"
   // Loads only this client's appointments through the idClientes query value, and inserts,
   // updates and deletes at fixed URLs keyed by id. Its selection handler is what drives the
   // products grid below.
   Write(Html.DevExtreme().DataGrid<CALRAZO.Models.ClienteAgendamento>()
        .ID("gridClienteAgendamento")
        .OnDataErrorOccurred("onDataErrorOcurred")
        .OnInitNewRow("onInitNewRowCA")
        .OnSelectionChanged("onSelectionChangedCA")
        .Width("100%")
        .Height(new DevExtreme.AspNet.Mvc.JS("windowsHeight(heightGridCA)"))
        .ErrorRowEnabled(false)
        .Selection(s =>
        {
            // With single mode, selectedRowsData holds at most one row, which onSelectionChangedCA
            // reads at index 0. Clearing the selection sets the appointment id to null, and the
            // products grid then loads with that null in its filter.
            s.Mode(DevExtreme.AspNet.Mvc.SelectionMode.Single);
        })
        .RemoteOperations(true)
        .AllowColumnReordering(true)
        .AllowColumnResizing(true)
        .ColumnResizingMode(DevExtreme.AspNet.Mvc.ColumnResizingMode.Widget)
        .ColumnAutoWidth(false)
        .ColumnChooser(cc =>
        {
            cc.Enabled(true);
        })
        .RowAlternationEnabled(true)
        .HoverStateEnabled(true)
        .ShowBorders(true)
        .Paging(p =>
        {
            // Thirty rows per page is also the first of the allowed sizes below, so the pager
            // starts on a listed size.
            p.PageSize(30);
        })
        .Pager(p =>
        {
            p.ShowPageSizeSelector(true).AllowedPageSizes(new int[] { 30, 50, 100, 200 });
        })
        .FilterPanel(f =>
        {
            f.Visible(true);
        })
        .HeaderFilter(h =>
        {
            h.Visible(true);
        })
        .Sorting(sorting =>
        {
            sorting.Mode(DevExtreme.AspNet.Mvc.GridSortingMode.Multiple);
        })
        .Export(e =>
        {
            // Export can be limited to the selected rows, which in single mode means at most one
            // row.
            e.Enabled(true).AllowExportSelectedData(true);
        })
        .DataSource(d => d.RemoteController()
                                .Key("id")
                                .LoadUrl($"/ClientesAgendamentos/Get?idClientes={Model.id}")
                                .InsertUrl("/ClientesAgendamentos/Post")
                                .UpdateUrl("/ClientesAgendamentos/Put")
                                .DeleteUrl("/ClientesAgendamentos/Delete")
        )
        .Columns(columns =>
        {
            // The command column holds the edit and delete buttons, which call the Put and Delete
            // URLs of the data source.
            columns.Add()
                .Type(DevExtreme.AspNet.Mvc.GridCommandColumnType.Buttons)
                .Width(80)
                .Buttons(b =>
                {
                    b.Add().Name(DevExtreme.AspNet.Mvc.GridColumnButtonName.Edit);
                    b.Add().Name(DevExtreme.AspNet.Mvc.GridColumnButtonName.Delete);
                });

            // The id is shown but cannot be edited; a new row starts with 0 from onInitNewRowCA.
            columns.AddFor(c => c.id)
                .Width(80)
                .AllowEditing(false);

            // The client column is hidden in the grid, and its lookup turns the id into the
            // client's nome through Clientes/Get. Its value comes from onInitNewRowCA and not from
            // typing.
            columns.AddFor(c => c.idclientes)
                .Width(200)
                .Lookup(lookup => lookup
                    .DataSource(d => d.Mvc()
                        .Controller("Clientes")
                        .LoadAction("Get")
                        .Key("id")
                    )
                    .DisplayExpr("nome")
                    .ValueExpr("id")
                )
                .AllowEditing(false)
                .Visible(false);

            // Rows are sorted newest start date first by default. Multiple sort mode lets the user
            // add more sort columns to this one.
            columns.AddFor(c => c.dtinicial)
                .Width(150)
                .DataType(DevExtreme.AspNet.Mvc.GridColumnDataType.DateTime)
                .SortOrder(DevExtreme.AspNet.Mvc.SortOrder.Desc);

            columns.AddFor(c => c.dtfinal)
                .Width(150)
                .DataType(DevExtreme.AspNet.Mvc.GridColumnDataType.DateTime);

            // Adds a column bound to no field after the fixed-width ones.
            columns.Add();
        })
        .Editing(editing =>
        {
            // Edits open in a popup, whose form layout is set below instead of taking one item per
            // column.
            editing.Mode(DevExtreme.AspNet.Mvc.GridEditMode.Popup);
            editing.Popup(p =>
                {
                    p.Title("Agendamento do Cliente")
                    .ShowTitle(true).Width(800).Height("auto");
                })
                .AllowAdding(true)
                .AllowUpdating(true)
                .AllowDeleting(true)
                .UseIcons(true);
            editing.Form(form => form.Items(items =>
            {
                // A two-column group: the id sits alone on the first row beside an empty cell, the
                // client spans both columns, and the start and end dates share a row.
                items.AddGroup()
                    .ColCount(2)
                    .ColSpan(2)
                    .Items(groupItems =>
                    {
                        groupItems.AddSimpleFor(m => m.id)
                        .ColSpan(1);

                        groupItems.AddEmpty()
                        .ColSpan(1);

                        // The lookup has a clear button, so a user can clear the client id that
                        // onInitNewRowCA filled in.
                        groupItems.AddSimpleFor(m => m.idclientes)
                        .Editor(w => w.Lookup().ShowClearButton(true))
                        .Visible(true)
                        .ColSpan(2);

                        groupItems.AddSimpleFor(m => m.dtinicial)
                        .Visible(true)
                        .ColSpan(1);

                        groupItems.AddSimpleFor(m => m.dtfinal)
                        .Visible(true)
                        .ColSpan(1);
                    });
            }));
        })
    ); 
#line default
#line hidden
            // Closes the appointments card and opens the card that holds the products grid.
            WriteLiteral(@"
    </div>
</div>

<div class=""card"">
    <div class=""card-header"">
        <h5>Produtos/Serviços</h5>
    </div>
    <div class=""card-body"">
        ");
#line 181 "/Views/ClientesAgendamentos/Shown.cshtml"
   // Rows load from one URL with no client or appointment in it; dtsCAPSLoading supplies the
   // appointment id on each load. With no UpdateUrl and updating turned off, a wrong item is fixed
   // by deleting it and adding it again.
   Write(Html.DevExtreme().DataGrid<CALRAZO.Models.ClienteAgendamentoProdutoServico>()
        .ID("gridClienteAgendamentoProdutoServico")
        .OnDataErrorOccurred("onDataErrorOcurred")
        .OnInitNewRow("onInitNewRowCAPS")
        .OnEditorPrepared("onEditorPreparedCAPS")
        .Width("100%")
        .Height(new DevExtreme.AspNet.Mvc.JS("windowsHeight(heightGridCAPS)"))
        .ErrorRowEnabled(false)
        .Selection(s =>
        {
            // Selecting a row in this grid sets no shared state and refreshes nothing else on the
            // page.
            s.Mode(DevExtreme.AspNet.Mvc.SelectionMode.Single);
        })
        .RemoteOperations(true)
        .AllowColumnReordering(true)
        .AllowColumnResizing(true)
        .ColumnResizingMode(DevExtreme.AspNet.Mvc.ColumnResizingMode.Widget)
        .ColumnAutoWidth(false)
        .ColumnChooser(cc =>
        {
            cc.Enabled(true);
        })
        .RowAlternationEnabled(true)
        .HoverStateEnabled(true)
        .ShowBorders(true)
        .Paging(p =>
        {
            p.PageSize(30);
        })
        .Pager(p =>
        {
            p.ShowPageSizeSelector(true).AllowedPageSizes(new int[] { 30, 50, 100, 200 });
        })
        .FilterPanel(f =>
        {
            f.Visible(true);
        })
        .HeaderFilter(h =>
        {
            h.Visible(true);
        })
        .Sorting(sorting =>
        {
            sorting.Mode(DevExtreme.AspNet.Mvc.GridSortingMode.Multiple);
        })
        .Export(e =>
        {
            e.Enabled(true).AllowExportSelectedData(true);
        })
        .DataSource(d => d.RemoteController()
                                .Key("id")
                                .LoadUrl($"/ClientesAgendamentosProdutosServicos/Get")
                                .OnLoading("dtsCAPSLoading")
                                .InsertUrl("/ClientesAgendamentosProdutosServicos/Post")
                                .DeleteUrl("/ClientesAgendamentosProdutosServicos/Delete")
        )
        .Columns(columns =>
        {
            // Only a delete button, since rows here cannot be updated.
            columns.Add()
                .Type(DevExtreme.AspNet.Mvc.GridCommandColumnType.Buttons)
                .Width(40)
                .Buttons(b =>
                {
                    b.Add().Name(DevExtreme.AspNet.Mvc.GridColumnButtonName.Delete);
                });

            columns.AddFor(c => c.id)
                .Width(80)
                .AllowEditing(false);

            // Hidden in the grid; onInitNewRowCAPS fills it from the selected appointment.
            columns.AddFor(c => c.idclientesagendamentos)
                .Width(100)
                .AllowEditing(false)
                .Visible(false);

            // The lookup shows each product's descricao from ProdutosServicos/Get and stores its
            // id. A change made in the form goes through onValueChangedProdutoServico.
            columns.AddFor(c => c.idprodutosservicos)
                .Width(300)
                .Lookup(lookup => lookup
                    .DataSource(d => d.Mvc()
                        .Controller("ProdutosServicos")
                        .LoadAction("Get")
                        .Key("id")
                    )
                    .DisplayExpr("descricao")
                    .ValueExpr("id")
                )
                .AllowEditing(true)
                .Visible(true);

            // All three money columns use the same pattern, a thousands separator and two
            // decimals, matching their form editors and summary totals.
            columns.AddFor(c => c.valor)
                .Width(140)
                .Format("#,##0.00");

            columns.AddFor(c => c.desconto)
                .Width(140)
                .Format("#,##0.00");

            columns.AddFor(c => c.valorfinal)
                .Width(140)
                .Format("#,##0.00");

            // New rows start with this flag set to false by onInitNewRowCAPS.
            columns.AddFor(c => c.sessaoinicial)
                .Width(140)
                .Visible(true);

            columns.Add();
        })
        .Editing(editing =>
        {
            // Popup editing is used only for adding rows here, since updating is off.
            editing.Mode(DevExtreme.AspNet.Mvc.GridEditMode.Popup);
            editing.Popup(p =>
                {
                    p.Title("Produtos/Serviços do Agendamento")
                    .ShowTitle(true).Width(800).Height("auto");
                })
                .AllowAdding(true)
                .AllowUpdating(false)
                .AllowDeleting(true)
                .UseIcons(true);
            editing.Form(form => form.Items(items =>
            {
                items.AddGroup()
                    .ColCount(2)
                    .ColSpan(2)
                    .Items(groupItems =>
                    {
                        // The id and the appointment id share the first row of the form; both come
                        // from onInitNewRowCAPS.
                        groupItems.AddSimpleFor(m => m.id)
                        .ColSpan(1);

                        groupItems.AddSimpleFor(m => m.idclientesagendamentos)
                        .ColSpan(1);

                        // Picking a product fetches its price and puts it into valor, and
                        // valorfinal is recomputed from it.
                        groupItems.AddSimpleFor(m => m.idprodutosservicos)
                        .Editor(w => w.Lookup().ShowClearButton(true).OnValueChanged("onValueChangedProdutoServico"))
                        .Visible(true)
                        .ColSpan(2);

                        // A check box bound to sessaoinicial; it has no change handler of its own.
                        groupItems.AddSimpleFor(m => m.sessaoinicial)
                        .Editor(w => w.CheckBox())
                        .ColSpan(1);

                        // An empty cell fills the row beside the check box, so the price and
                        // discount start a new row.
                        groupItems.AddEmpty()
                        .ColSpan(1);

                        // The price box takes both typed values and the price set by the product
                        // lookup, and each change reaches onValueChangedValor.
                        groupItems.AddSimpleFor(m => m.valor)
                        .Editor(w => w.NumberBox().Format("#,##0.00").OnValueChanged("onValueChangedValor"))
                        .Visible(true)
                        .ColSpan(1);

                        // Each discount change sets valorfinal to valorSetado minus this value. A
                        // cleared discount counts as zero.
                        groupItems.AddSimpleFor(m => m.desconto)
                        .Editor(w => w.NumberBox().Format("#,##0.00").OnValueChanged("onValueChangedDesconto"))
                        .Visible(true)
                        .ColSpan(1);

                        // This field has no change handler, so a value typed here is kept until
                        // the next price or discount change overwrites it.
                        groupItems.AddSimpleFor(m => m.valorfinal)
                        .Editor(w => w.NumberBox().Format("#,##0.00"))
                        .Visible(true)
                        .ColSpan(1);

                        // An empty cell beside valorfinal keeps it alone on the last row.
                        groupItems.AddEmpty()
                        .ColSpan(1);
                    });
            }));
        })
        .Summary(s =>
        {
            // The totals sum the rows loaded under the current filter, which are the items of the
            // selected appointment. For example, rows with 150/20/130 and 80/0/80 give totals of
            // 230, 20 and 210. The valorfinal total equals the price total minus the discount
            // total only when no valorfinal was typed by hand.
            s.TotalItems(items =>
            {
                items.AddFor(m => m.valor)
                    .SummaryType(DevExtreme.AspNet.Mvc.SummaryType.Sum)
                    .ValueFormat("#,##0.00")
                    .DisplayFormat("{0}");

                items.AddFor(m => m.desconto)
                    .SummaryType(DevExtreme.AspNet.Mvc.SummaryType.Sum)
                    .ValueFormat("#,##0.00")
                    .DisplayFormat("{0}");

                items.AddFor(m => m.valorfinal)
                    .SummaryType(DevExtreme.AspNet.Mvc.SummaryType.Sum)
                    .ValueFormat("#,##0.00")
                    .DisplayFormat("{0}");
            });
        })
    ); 
#line default
#line hidden
            // Closes the products card and ends the page body.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These five properties carry RazorInject, so they are set when the page is activated,
        /// before ExecuteAsync runs. Html is typed to Cliente, so its expression helpers work
        /// against the page model.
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
