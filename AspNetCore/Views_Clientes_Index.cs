/*
 * Renders the client register page: a title, a block of browser script holding the grid's
 * handlers, and a DevExtreme data grid bound to the Clientes controller for loading, inserting,
 * updating and deleting Cliente records. The grid options refer to the script's functions by name,
 * such as onInitNewRow and verificaAniversario, so those functions must be global on the page when
 * the widget is created. The grid edits through a popup form and leaves paging and filtering to
 * the server. Its row buttons open other per-client pages using the row's id. The injected Html
 * helper must be set before ExecuteAsync runs.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_Clientes_Index), @"mvc.1.0.view", @"/Views/Clientes/Index.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    using DevExtreme.AspNet.Mvc;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"93856292fd5f554f8ef79091af100c205dacf57b", @"/Views/Clientes/Index.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_Clientes_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in document order: title, empty Js section, script, then the grid markup
        /// inside a card.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The title is passed through ViewData rather than written here, so whatever renders
            // around this page can read it.
            ViewData["Title"] = "Cadastro de Clientes";
WriteLiteral("\r\n");
// The Js section holds only a line break; the grid handlers are written in the body below instead.
DefineSection("Js", async() => {
WriteLiteral("\r\n");
}
);
// Once the DOM is ready, the script stores the grid instance in dataGrid and passes it to
// resizeRegisterEvent with an offset of 220. The grid's Height uses the same offset through
// windowsHeight(220), so a change to one should be matched in the other. onInitNewRow sets id to 0
// and idempresas from the global pEmpresa, which must exist before a row is added. Each row button
// opens its target in the same tab with the row id as idClientes, for example id 42 gives
// /ClientesHistoricos/Show?idClientes=42.
WriteLiteral("\r\n<script>\r\n    var idPerguntaSelecionada = null;\r\n    var dataGrid = null;\r\n\r\n    $(function () {\r\n        dataGrid = $(\"#grid\").dxDataGrid(\"instance\");\r\n        resizeRegisterEvent(dataGrid, 220);\r\n    });\r\n\r\n    const onInitNewRow = (e) => {\r\n        e.data.id = 0;\r\n        e.data.idempresas = pEmpresa.id;\r\n    }\r\n\r\n    const onDataErrorOcurred = (e) => {\r\n        Notify(e.error.message, \"error\");\r\n    }\r\n\r\n    const onClickPerguntasRespostas = (e) => {\r\n        window.open(`/ClientesPerguntasRespostas/Show?idClientes=${e.row.data.id}`,\"_self\");\r\n    }\r\n\r\n    const onClickHistoricos = (e) => {\r\n        window.open(`/ClientesHistoricos/Show?idClientes=${e.row.data.id}`,\"_self\");\r\n    }\r\n\r\n    const onClickAgendamentos = (e) => {\r\n        window.open(`/ClientesAgendamentos/Shown?idClientes=${e.row.data.id}`, \"_self\");\r\n    }\r\n\r\n    const onClickFinanceiro = (e) => {\r\n        window.open(`/ClientesFinanceiro/Show?idClientes=${e.row.data.id}`,\"_self\");\r\n    }\r\n\r\n    const verificaAniversario = (e, d) => {\r\n        if (d.data.aniversariante == true) {\r\n            e.append(`<span class=\"badge bg-primary\"><i class=\"fas fa-birthday-cake\"></i> Aniversariante</span>`);\r\n        }\r\n    }\r\n</script>\r\n");
WriteLiteral("\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#nullable restore
#line 67 "/Views/Clientes/Index.cshtml"
   // Height is a JS expression, so windowsHeight(220) is evaluated in the browser when the grid is
   // created, not on the server. RemoteOperations(true) sends paging and filtering requests to the
   // Get action, which must apply those options itself.
   Write(Html.DevExtreme().DataGrid<CALRAZO.Models.Cliente>()
        .ID("grid")
        .OnDataErrorOccurred("onDataErrorOcurred")
        .OnInitNewRow("onInitNewRow")
        .Width("100%")
        .Height(new DevExtreme.AspNet.Mvc.JS("windowsHeight(220)"))
        .ErrorRowEnabled(false)
        .Selection(s => s.Mode(DevExtreme.AspNet.Mvc.SelectionMode.Multiple))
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
        .Paging(p => {
            // Pages start at 30 rows, which is also the first size the pager offers.
            p.PageSize(30);
        })
        .Pager(p =>
        {
            p.ShowPageSizeSelector(true);
            p.AllowedPageSizes(new int[] { 30, 50, 100, 200 });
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
            // Sorting mode None stops users from sorting by clicking headers, so rows keep the
            // order the Get action returns.
            sorting.Mode(DevExtreme.AspNet.Mvc.GridSortingMode.None);
        })
        .Export(e =>
        {
            e.Enabled(true);
            // Together with Multiple selection, the export can write either all rows or only the
            // checked ones.
            e.AllowExportSelectedData(true);
        })
        .DataSource(d => d.Mvc().Controller("Clientes").Key("id").LoadAction("Get").InsertAction("Post").UpdateAction("Put").DeleteAction("Delete"))
        .Columns(columns =>
        {
            // This command column is 180 wide and holds the built-in edit and delete buttons plus
            // four navigation buttons. It is declared first, so it sits at the left edge.
            columns.Add()
            .Type(DevExtreme.AspNet.Mvc.GridCommandColumnType.Buttons)
            .Width(180)
            .Buttons(b =>
            {
                b.Add().Name(DevExtreme.AspNet.Mvc.GridColumnButtonName.Edit);
                b.Add().Name(DevExtreme.AspNet.Mvc.GridColumnButtonName.Delete);
                // Each custom button names a global script function that reads e.row.data.id, so
                // on an unsaved row it would carry the 0 set by onInitNewRow.
                b.Add().Hint("Agendamentos").Icon("event").OnClick("onClickAgendamentos");
                b.Add().Hint("Perguntas/Respostas").Icon("comment").OnClick("onClickPerguntasRespostas");
                b.Add().Hint("Históricos").Icon("paste").OnClick("onClickHistoricos");
                b.Add().Hint("Financeiro").Icon("money").OnClick("onClickFinanceiro");
            });
            // id is read-only here and is the data source key that Put and Delete use to find the
            // row.
            columns.AddFor(c => c.id)
                .Width(80)
                .AllowEditing(false);
            // Each lookup item uses the same string for id and value, so the stored sexo equals
            // the displayed text, for example "Feminino". The column is hidden in the grid but
            // still appears in the popup form.
            columns.AddFor(c => c.sexo).Lookup(lookup => lookup
                    .DataSource(new DevExtreme.AspNet.Mvc.JS("()=>{return [{ 'id': 'Masculino', 'value': 'Masculino' }, { 'id': 'Feminino', 'value': 'Feminino' }] }")).DisplayExpr("value").ValueExpr("id"))
                .Width(100)
                .AllowEditing(true)
                .Visible(false);
            // idempresas is looked up from the Empresas controller so razaosocial can be shown
            // instead of the number. It is hidden and not editable, and its value comes from
            // onInitNewRow.
            columns.AddFor(c => c.idempresas).Lookup(lookup => lookup
                    .DataSource(d => d.Mvc().Controller("Empresas").Key("id").LoadAction("Get"))
                    .DisplayExpr("razaosocial")
                    .ValueExpr("id"))
                .Width(200)
                .AllowEditing(false)
                .Visible(false);
            // The name header filter matches by substring, so typing "ana" finds any name
            // containing it.
            columns.AddFor(c => c.nome)
                .Width(300)
                .AllowEditing(true)
                .HeaderFilter(hf =>
                {
                    hf.AllowSearch(true);
                    hf.SearchMode(DevExtreme.AspNet.Mvc.CollectionSearchMode.Contains);
                });
            columns.AddFor(c => c.sobrenome)
                .Width(300)
                .AllowEditing(true);
            // useMaskedValue keeps the punctuation in the saved value, so a typed 12345678901 is
            // sent as 123.456.789-01. maskChar " " shows unfilled positions as spaces.
            columns.AddFor(c => c.cpf)
                .Width(110)
                .AllowEditing(true)
                .ShowEditorAlways(true)
                .EditorOptions(new { mask = "000.000.000-00", maskChar = " ", useMaskedValue = true })
                .Visible(false);
            columns.AddFor(c => c.dtnascimento)
                .Width(100)
                .AllowEditing(true);
            // As with sexo, each marital status stores its own label, so the saved text is one of
            // the four listed strings.
            columns.AddFor(c => c.estadocivil).Lookup(lookup => lookup.DataSource(new DevExtreme.AspNet.Mvc.JS("()=>{return [{ 'id': 'Solteiro(a)', 'value': 'Solteiro(a)' }, { 'id': 'Casado(a)', 'value': 'Casado(a)' }, { 'id': 'Viúvo(a)', 'value': 'Viúvo(a)' }, { 'id': 'Divorciado(a)', 'value': 'Divorciado(a)' }] }")).DisplayExpr("value").ValueExpr("id"))
                .Width(100)
                .AllowEditing(true)
                .Visible(false);
            columns.AddFor(c => c.email)
                .Width(200)
                .AllowEditing(true);
            // The phone is saved with its mask punctuation, for example 11987654321 becomes
            // (11)98765-4321.
            columns.AddFor(c => c.celular)
                .Width(150)
                .AllowEditing(true)
                .ShowEditorAlways(true)
                .EditorOptions(new { mask = "(00)00000-0000", maskChar = " ", useMaskedValue = true });
            columns.AddFor(c => c.endereco)
                .Width(300)
                .AllowEditing(true)
                .Visible(false);
            columns.AddFor(c => c.numero)
                .Width(80)
                .AllowEditing(true)
                .Visible(false);
            columns.AddFor(c => c.bairro)
                .Width(200)
                .AllowEditing(true)
                .Visible(false);
            columns.AddFor(c => c.cidade)
                .Width(200)
                .AllowEditing(true)
                .Visible(false);
            columns.AddFor(c => c.estado)
                .Width(100)
                .AllowEditing(true)
                .Visible(false);
            // cep keeps its hyphen the same way, for example 01310100 is sent as 01310-100.
            columns.AddFor(c => c.cep)
                .Width(100)
                .AllowEditing(true)
                .ShowEditorAlways(true)
                .EditorOptions(new { mask = "00000-000", maskChar = " ", useMaskedValue = true })
                .Visible(false);
            // idade is shown but not editable, so its value comes only from what Get returns.
            columns.AddFor(c => c.idade)
                .Width(80)
                .AllowEditing(false)
                .ShowEditorAlways(false)
                .Visible(true);
            // This unbound column's cells are drawn by verificaAniversario, which appends a
            // birthday badge only when the row's aniversariante equals true and otherwise leaves
            // the cell empty.
            columns.Add()
                .Width(110)
                .HeaderCellTemplate(new DevExtreme.AspNet.Mvc.RazorBlock(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    PopWriter();
                })))
                .CellTemplate(new DevExtreme.AspNet.Mvc.JS("verificaAniversario"));
        })
        .Editing(editing =>
        {
            // Adding and editing share one 800-wide popup with automatic height. Its fields come
            // from the Form items below, not from the column order.
            editing.Mode(DevExtreme.AspNet.Mvc.GridEditMode.Popup);
            editing.Popup(p =>
            {
                p.Title("Cadastro de Clientes");
                p.ShowTitle(true);
                p.Width(800);
                p.Height("auto");
            });
            editing.AllowAdding(true);
            editing.AllowUpdating(true);
            editing.AllowDeleting(true);
            editing.UseIcons(true);
            // The group spans a two-column layout. ColSpan(2) items take a full row and ColSpan(1)
            // items pair up, so id and sexo share one row, and cpf and dtnascimento share another.
            editing.Form(form => form
                .Items(items => items
                    .AddGroup()
                    .ColCount(2)
                    .ColSpan(2)
                    .Items(groupItems =>
                    {
                        groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                        groupItems.AddSimpleFor(m => m.sexo).ColSpan(1);
                        // idempresas is hidden in the form as in the grid, but it stays in the
                        // record, so the value set by onInitNewRow is sent with Post.
                        groupItems.AddSimpleFor(m => m.idempresas).Editor(w => w.Lookup().ShowClearButton(true)).Visible(false).ColSpan(2);
                        groupItems.AddSimpleFor(m => m.nome).ColSpan(2);
                        groupItems.AddSimpleFor(m => m.sobrenome).ColSpan(2);
                        groupItems.AddSimpleFor(m => m.cpf).ColSpan(1);
                        // The birth date is entered through a DateBox editor.
                        groupItems.AddSimpleFor(m => m.dtnascimento).ColSpan(1).Editor(editor => editor.DateBox());
                        groupItems.AddSimpleFor(m => m.estadocivil).Editor(w => w.Lookup().ShowClearButton(false)).Visible(true).ColSpan(1);
                        groupItems.AddSimpleFor(m => m.celular).ColSpan(1);
                        groupItems.AddSimpleFor(m => m.email).ColSpan(2);
                        groupItems.AddSimpleFor(m => m.endereco).ColSpan(2);
                        groupItems.AddSimpleFor(m => m.numero).ColSpan(1);
                        groupItems.AddSimpleFor(m => m.bairro).ColSpan(1);
                        groupItems.AddSimpleFor(m => m.cidade).ColSpan(1);
                        groupItems.AddSimpleFor(m => m.estado).ColSpan(1);
                        groupItems.AddSimpleFor(m => m.cep).ColSpan(1);
                    })
                )
            );
        })
    );

#line default
#line hidden
#nullable disable
// Closes the card-body and card elements opened before the grid.
WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The framework fills these RazorInject properties when the page is activated. This page
        /// uses Html, because DevExtreme() is called on it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
