[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ClientesAgendamentos_Show), @"mvc.1.0.view", @"/Views/ClientesAgendamentos/Show.cshtml")]
#pragma checksum "C:\Users\Desenvolvedor\Google Drive\SOFTWARES\FIT TRACKING APP\CALRAZO\CALRAZO\Views\ClientesAgendamentos\Show.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "e591d0f9bf931bcecaad77888436c688184b88f3"
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using DevExtreme.AspNet.Mvc;
    using DevExtreme.AspNet.Mvc.Builders;
#nullable restore
#line 1 "C:\Users\Desenvolvedor\Google Drive\SOFTWARES\FIT TRACKING APP\CALRAZO\CALRAZO\_ViewImports.cshtml"
using CALRAZO;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Users\Desenvolvedor\Google Drive\SOFTWARES\FIT TRACKING APP\CALRAZO\CALRAZO\_ViewImports.cshtml"
using CALRAZO.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Users\Desenvolvedor\Google Drive\SOFTWARES\FIT TRACKING APP\CALRAZO\CALRAZO\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Page listing one client's appointments. The model is the client. The grid loads only that
    /// client's rows and links each one to its products and services page.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e591d0f9bf931bcecaad77888436c688184b88f3", @"/Views/ClientesAgendamentos/Show.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ClientesAgendamentos_Show : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CALRAZO.Models.Cliente>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "C:\Users\Desenvolvedor\Google Drive\SOFTWARES\FIT TRACKING APP\CALRAZO\CALRAZO\Views\ClientesAgendamentos\Show.cshtml"
 ViewData["Title"] = "Agendamentos do Cliente";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            DefineSection("Js", async () => {
                WriteLiteral("\r\n");
            }
            );
            // The grid ID "gridClienteAgendamento" and the 360 offset must match the grid settings
            // below. The listener, registered in the capture phase, resets the height on every
            // window resize.
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var idPerguntaSelecionado = null;\r\n    var dataGrid = null;\r\n\r\n    $(function () {\r\n        dataGrid = $(\"#gridClienteAgendamento\").dxDataGrid(\"instance\");\r\n    });\r\n\r\n    window.addEventListener('resize', function (event) {\r\n        dataGrid.option(\"height\", windowsHeight(360));\r\n    }, true);\r\n\r\n    const onInitNewRow = (e) => {\r\n        e.data.id = 0;\r\n        e.data.idclientes = ");
#nullable restore
#line 27 "C:\Users\Desenvolvedor\Google Drive\SOFTWARES\FIT TRACKING APP\CALRAZO\CALRAZO\Views\ClientesAgendamentos\Show.cshtml"
                       // The client's id is written into onInitNewRow so new appointments belong
                       // to this client. The same id filters the load URL.
                       Write(Model.id);

#line default
#line hidden
#nullable disable
            // Both dates start at the browser's current time. The products button opens a new
            // window and passes the row id as idAgendamento, so that page's action must read that
            // parameter name.
            WriteLiteral(";\r\n        e.data.dtinicial = new Date();\r\n        e.data.dtfinal = new Date();\r\n    }\r\n\r\n    const onDataErrorOcurred = (e) => {\r\n        Notify(e.error.message, \"error\");\r\n    }\r\n\r\n    const onClickProdutosServicos = (e) => {\r\n        window.open(`/ClientesAgendamentosProdutosServicos/Show?idAgendamento=${e.row.data.id}`);\r\n    }\r\n</script>\r\n\r\n");
#nullable restore
#line 41 "C:\Users\Desenvolvedor\Google Drive\SOFTWARES\FIT TRACKING APP\CALRAZO\CALRAZO\Views\ClientesAgendamentos\Show.cshtml"
       Write(await Html.PartialAsync("~/Views/Shared/_CardCliente.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#nullable restore
#line 45 "C:\Users\Desenvolvedor\Google Drive\SOFTWARES\FIT TRACKING APP\CALRAZO\CALRAZO\Views\ClientesAgendamentos\Show.cshtml"
   Write(Html.DevExtreme().DataGrid<ClienteAgendamento>()
        .ID("gridClienteAgendamento")
        .OnDataErrorOccurred("onDataErrorOcurred")
        .OnInitNewRow("onInitNewRow")
        .Width("100%")
        .Height(new JS("windowsHeight(360)"))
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
        .DataSource(d => d.RemoteController()
            .Key("id")
            .LoadUrl("/ClientesAgendamentos/Get?idClientes=" + Model.id.ToString())
            .InsertUrl("/ClientesAgendamentos/Post")
            .UpdateUrl("/ClientesAgendamentos/Put")
            .DeleteUrl("/ClientesAgendamentos/Delete")
        ).Columns(columns => {
            columns.Add().Type(GridCommandColumnType.Buttons).Width(100).Buttons(b =>
            {
                b.Add().Name(GridColumnButtonName.Edit);
                b.Add().Name(GridColumnButtonName.Delete);
                // Opens the products and services of the clicked row, using that row's id.
                b.Add().Hint("Produtos/Serviços").Icon("cart")
                .OnClick("onClickProdutosServicos");
            });

            columns.AddFor(c => c.id).Width(80).AllowEditing(false);
            // The client column is hidden and not editable. Its lookup loads Clientes/Get so the
            // form can show the client's nome for the id set in onInitNewRow.
            columns.AddFor(c => c.idclientes).Width(200)
            .Lookup(lookup => lookup
                .DataSource(d => d.Mvc().Controller("Clientes").LoadAction("Get").Key("id")).DisplayExpr("nome").ValueExpr("id")
                ).AllowEditing(false).Visible(false);
            // Rows come newest first by start date. With remote operations on, the Get action must
            // apply this sort.
            columns.AddFor(c => c.dtinicial).Width(150).DataType(GridColumnDataType.DateTime).SortOrder(SortOrder.Desc);
            columns.AddFor(c => c.dtfinal).Width(150).DataType(GridColumnDataType.DateTime);
            // This column has no field. With auto width off, it takes the width the others leave.
            columns.Add();
        }).Editing(editing =>
        {
            editing.Mode(GridEditMode.Popup);
            editing.Popup(new System.Action<PopupBuilder>((p) =>
            {
                p.Title("Agendamento do Cliente")
                .ShowTitle(true)
                .Width(800)
                .Height("auto");
            }));
            // Adding, updating and deleting send to the Post, Put and Delete URLs of the data
            // source, so each switch needs its URL.
            editing.AllowAdding(true);
            editing.AllowUpdating(true);
            editing.AllowDeleting(true);
            editing.UseIcons(true);
            editing.Form(form => form.Items(
                items => items.AddGroup().ColCount(2).ColSpan(2).Items(
                    groupItems =>
                    {
                        // Two-column layout: the id with an empty cell beside it, the client on a
                        // full row, then both dates side by side.
                        groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                        groupItems.AddEmpty().ColSpan(1);
                        groupItems.AddSimpleFor(m => m.idclientes).Editor(w => w.Lookup().ShowClearButton(true)).Visible(true).ColSpan(2);
                        groupItems.AddSimpleFor(m => m.dtinicial).Visible(true).ColSpan(1);
                        groupItems.AddSimpleFor(m => m.dtfinal).Visible(true).ColSpan(1);
                    }
                ))
            );
        }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor runtime sets these injected helpers before ExecuteAsync runs. Html is typed to
        /// Cliente, the page model.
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
        public IHtmlHelper<CALRAZO.Models.Cliente> Html { get; private set; }
    }
}
#pragma warning restore 1591
