/*
 * Renders a page for one Cliente that lists and edits that client's question/answer records in a
 * DevExtreme data grid. The output comes in order: an inline script, a client card partial, then
 * the grid. The grid reads and writes through remote endpoints, and its list is filtered by the
 * client's id. The script keeps the currently selected question id in `idPerguntaSelecionado`,
 * shared by three callbacks. `setCellValuePerguntas` and `onEditorPreparing` write it, and
 * `onLoadParamsRespostas` reads it, so the answer lookup only offers answers for the chosen
 * question.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ClientesPerguntasRespostas_Show), @"mvc.1.0.view", @"/Views/ClientesPerguntasRespostas/Show.cshtml")]

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 5 "/Views/ClientesPerguntasRespostas/Show.cshtml"
    using DevExpress.AspNetCore.Reporting;

#line default
#line hidden
#line 1 "/Views/ClientesPerguntasRespostas/Show.cshtml"
    using CALRAZO;

#line default
#line hidden
#line 2 "/Views/ClientesPerguntasRespostas/Show.cshtml"
    using CALRAZO.Models;

#line default
#line hidden
#line 3 "/Views/ClientesPerguntasRespostas/Show.cshtml"
    using DevExtreme.AspNet.Mvc;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7d530bbbde8349cd2064d2bd3eef1ffec6f0e516", @"/Views/ClientesPerguntasRespostas/Show.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ClientesPerguntasRespostas_Show : Microsoft.AspNetCore.Mvc.Razor.RazorPage<Cliente>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page body in a fixed order. The script's `const` callbacks sit above the grid
        /// markup, so their names already exist when the grid configuration refers to them as
        /// strings such as "onInitNewRow".
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#line 5 "/Views/ClientesPerguntasRespostas/Show.cshtml"
 
    ViewData["Title"] = "Cadastro de Perguntas/Respostas do Cliente";

#line default
#line hidden
            WriteLiteral("\r\n");
            // The "Js" section holds only a line break. The real script is written into the body
            // just below, not into this section.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            }
            );
            // `idPerguntaSelecionado` starts as null. While it stays null, `onLoadParamsRespostas`
            // returns undefined and the answer lookup gets no question filter. `dataGrid` is only
            // filled in the document-ready handler, once the grid exists in the page.
            WriteLiteral(@"
<script type=""text/javascript"">
    var idPerguntaSelecionado = null;
    var dataGrid = null;

    $(function () {
        dataGrid = $(""#grid"").dxDataGrid(""instance"");
        resizeRegisterEvent(dataGrid, 360);
    });

    const onInitNewRow = (e) => {
        e.data.id = 0;
        e.data.idclientes = ");
#line 24 "/Views/ClientesPerguntasRespostas/Show.cshtml"
      // Places the client id as a bare JavaScript number so any new row gets this client's
      // `idclientes`. For example, a model id of 15 produces `e.data.idclientes = 15;`.
      Write(Model.id);

#line default
#line hidden
            // `onLoadParamsRespostas` builds a filter string from the selected question: question
            // 7 gives `["idperguntas", 7]`. `onEditorPreparing` records the row's question and
            // disables the answer editor while `idperguntas` is undefined. `setCellValuePerguntas`
            // clears `idrespostas` whenever the question changes, so an answer from the previous
            // question cannot stay attached.
            WriteLiteral(@";
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }

    const onLoadParamsRespostas = () => {
        if (idPerguntaSelecionado !== null) {
            return '[""idperguntas"", '+idPerguntaSelecionado+']';
        }
    }

    const onEditorPreparing = (e) => {
        if (e.parentType === 'dataRow' && e.dataField === 'idrespostas') {
            idPerguntaSelecionado = e.row.data.idperguntas;
            const isStateNotSet = e.row.data.idperguntas === undefined;
            e.editorOptions.disabled = isStateNotSet;
        }
    }

    const setCellValuePerguntas = (rowData, value) => {
        rowData.idperguntas = value;
        rowData.idrespostas = null;

        idPerguntaSelecionado = value;
    }
</script>

");
#line 63 "/Views/ClientesPerguntasRespostas/Show.cshtml"
// Renders the shared client card with the same Cliente model, above the grid.
Write(await Html.PartialAsync("~/Views/Shared/_CardCliente.cshtml", Model));

#line default
#line hidden
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#line 69 "/Views/ClientesPerguntasRespostas/Show.cshtml"
   // With `RemoteOperations(true)`, paging, sorting and filtering are sent to the server instead
   // of being done in the browser. Rows are matched by the "id" key. The load URL carries the
   // client id, so a client with id 15 loads from `/ClientesPerguntasRespostas/Get?idClientes=15`.
   // The insert, update and delete URLs carry no client id; the client comes from each row's data.
   Write(Html.DevExtreme().DataGrid<ClientePerguntaResposta>()
        .ID("grid")       
        .OnDataErrorOccurred("onDataErrorOcurred")
        .OnInitNewRow("onInitNewRow")   
        .OnEditorPreparing("onEditorPreparing")
        .Width("100%")
        .Height(new JS("windowsHeight(360)"))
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
        .Sorting(sorting => sorting.Mode(GridSortingMode.Single))

        .Export(e => e
            .Enabled(true)
            .AllowExportSelectedData(true)
        )
        .DataSource(d => d.RemoteController().Key("id")       
            .LoadUrl("/ClientesPerguntasRespostas/Get?idClientes=" + Model.id.ToString())
            .InsertUrl("/ClientesPerguntasRespostas/Post")
            .UpdateUrl("/ClientesPerguntasRespostas/Put")
            .DeleteUrl("/ClientesPerguntasRespostas/Delete")
        )
        .Columns(columns =>
        {
            // A 40px command column that shows a single Edit button per row.
            columns.Add()                
                .Type(GridCommandColumnType.Buttons)
                .Width(40)
                .Buttons(b =>
                {
                    b.Add().Name(GridColumnButtonName.Edit);                    
                });

            // The record id is shown but cannot be edited in the grid.
            columns.AddFor(c => c.id)
                .Width(80)
                .AllowEditing(false);

            // A hidden, read-only column for the owning client. Its lookup against Clientes/Get
            // turns the id into the client's `nome` wherever the value is displayed.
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
                .Visible(false); ;

            // The question column shows `descricao` from Perguntas/Get. `SetCellValue` routes any
            // value change through `setCellValuePerguntas`, which resets the answer and updates
            // the shared selected question.
            columns.AddFor(c => c.idperguntas)
                .Width(300)
                .Lookup(lookup => lookup
                    .DataSource(d => d.Mvc()
                        .Controller("Perguntas")
                        .LoadAction("Get")
                        .Key("id")
                     )
                    .DisplayExpr("descricao")
                    .ValueExpr("id")
                )
                .AllowEditing(false)
                .Visible(true)
                .SetCellValue("setCellValuePerguntas");

            // The answer lookup passes the `onLoadParamsRespostas` function itself as a load
            // parameter, not a fixed value. This lets the request to Respostas/Get carry whichever
            // question is selected at that moment.
            columns.AddFor(c => c.idrespostas)
                .Width(300)
                .Lookup(lookup => lookup
                    .DataSource(d => d.Mvc()
                        .Controller("Respostas")
                        .LoadAction("Get")
                        .LoadParams(new { onLoadParamsRespostas = new JS("onLoadParamsRespostas") })
                        .Key("id")
                     )
                    .DisplayExpr("descricao")
                    .ValueExpr("id")
                )
                .AllowEditing(true)
                .Visible(true);

            // A free-text note column; in the popup form it is edited in a text area.
            columns.AddFor(c => c.observacao)
                .Width(300);
        })
        .Editing(editing =>
        {
            // Edits happen in an 800px popup titled like the page. Rows can be updated and deleted
            // here, but adding is turned off.
            editing.Mode(GridEditMode.Popup)
                .Popup(p => p
                    .Title("Cadastro de Perguntas/Respostas do Cliente")
                    .ShowTitle(true)
                    .Width(800)
                    .Height("auto")
                 )
                .AllowAdding(false)
                .AllowUpdating(true)
                .AllowDeleting(true)
                .UseIcons(true)
                .Form(form => form
                        .Items(items => items
                            .AddGroup()
                                .ColCount(2)
                                .ColSpan(2)
                                .Items(groupItems =>
                                {
                                    // The id sits in one of the group's two columns. The empty
                                    // item beside it fills the second column, so each following
                                    // field starts on its own full-width line.
                                    groupItems.AddSimpleFor(m => m.id)                                        
                                        .ColSpan(1);

                                    groupItems.AddEmpty().ColSpan(1);

                                    // The client, question and answer fields use lookup editors
                                    // with a clear button. Each spans both columns.
                                    groupItems.AddSimpleFor(m => m.idclientes)
                                        .Editor(w => w.Lookup().ShowClearButton(true))
                                        .Visible(true).ColSpan(2);

                                    groupItems.AddSimpleFor(m => m.idperguntas)
                                        .Editor(w => w.Lookup().ShowClearButton(true))
                                        .Visible(true).ColSpan(2);

                                    groupItems.AddSimpleFor(m => m.idrespostas)
                                        .Editor(w => w.Lookup().ShowClearButton(true))                                        
                                        .Visible(true).ColSpan(2);

                                    // Notes get an 80px-high text area across the full width.
                                    groupItems.AddSimpleFor(m => m.observacao)
                                        .ColSpan(2)
                                        .Editor(editor => editor
                                        .TextArea()                                        
                                        .Height(80));
                                 })
                             ) //AddGroup
                        ) //Items
                ; //Form
        })
    );

#line default
#line hidden
            // Closes the `card-body` and `card` divs opened before the grid markup.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers are supplied to the page before it runs. `Html`, typed on Cliente, is the
        /// helper used above for the partial and the DevExtreme grid.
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
        public IHtmlHelper<Cliente> Html { get; private set; }
    }
}
#pragma warning restore 1591
