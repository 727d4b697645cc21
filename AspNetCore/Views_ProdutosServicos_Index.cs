#pragma warning disable 1591
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#line 2 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"
using CALRAZO.Models;

#line default
#line hidden
#line 4 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"
using DevExtreme.AspNet.Mvc.Builders.DataSources;

#line default
#line hidden
#line 7 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#line 8 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 9 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#line 10 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 11 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 12 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 13 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"
using System.Net.Http;

#line default
#line hidden
#line 14 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 15 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 16 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 17 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 18 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 19 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 20 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 21 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"

#line default
#line hidden
#line 7 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"
using Microsoft.Extensions.Configuration;

#line default
#line hidden
#line 10 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#line 11 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Razor;

#line default
#line hidden
#line 12 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 13 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 14 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 15 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 16 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#line 17 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc.Builders;

#line default
#line hidden
#line 18 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 19 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http;
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ProdutosServicos_Index), @"mvc.1.0.view", @"/Views/ProdutosServicos/Index.cshtml")]

#line default
#line hidden
namespace AspNetCore
{
    /// <summary>
    /// Lists and edits the products and services of a company. Rows load through the
    /// ProdutosServicos controller's Get action. Because RemoteOperations is on, paging, sorting
    /// and filtering are done there and not in the browser.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"bff0c84e3cbe4242f1304ff3324112fe524e6f98", @"/Views/ProdutosServicos/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ProdutosServicos_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        /// <summary>
        /// A pEmpresa object with an id must exist in the page when a row is added. onInitNewRow
        /// reads pEmpresa.id and throws if pEmpresa is not defined.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewData["Title"] = "Cadastro de Produtos/Serviços";
            WriteLiteral("\r\n");
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            }
            );
            // onInitNewRow starts each new row with id 0, the current company, contabilizarsessoes
            // at 0 and nrsessoes at null, so a new product begins with no session count.
            // idempresas can't be edited, so insert gets the company only from here. The 220
            // passed to resizeRegisterEvent must match windowsHeight(220) in the grid height. The
            // handler names must match the grid's strings exactly, including "Ocurred".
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
        e.data.contabilizarsessoes = 0;
        e.data.nrsessoes = null;
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }
</script>

<div class=""card"">
    <div class=""card-body"">
        ");
#line 42 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"
   // ErrorRowEnabled(false) leaves error display to Notify. NextColumn resizing means widening a
   // column takes width from the column to its right, so the grid's total width stays the same.
   Write(Html.DevExtreme().DataGrid<ProdutoServico>()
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
        .ColumnResizingMode(ColumnResizingMode.NextColumn)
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
        .DataSource(d => d.Mvc().Controller("ProdutosServicos").Key("id").LoadAction("Get").InsertAction("Post").UpdateAction("Put").DeleteAction("Delete"))
        .Columns(columns =>
        {
            // linha de comando / botões
            columns.Add().Type(GridCommandColumnType.Buttons).Width(80).Buttons(b =>
            {
                // Only edit and delete act on a row here. Single selection is used for exporting
                // the selected row.
                b.Add().Name(GridColumnButtonName.Edit);
                b.Add().Name(GridColumnButtonName.Delete);
            });

            // Código
            columns.AddFor(c => c.id).Width(80).AllowEditing(false);

            // empresa
            columns.AddFor(c => c.idempresas).Width(200)
            .Lookup(lookup => lookup
            .DataSource(d => d.Mvc().Controller("Empresas").LoadAction("Get").Key("id"))
            .DisplayExpr("razaosocial")
            .ValueExpr("id"))
            .AllowEditing(false).Visible(false);

            // descrição
            columns.AddFor(c => c.descricao).Width(400);

            // valor avulso
            columns.AddFor(m => m.valor)
                   .Width(110);

            // contabiliza por sessões
            columns.AddFor(m => m.contabilizarsessoes).Width(180);

            // Qtde de sessões
            columns.AddFor(m => m.nrsessoes).Width(180);

        })
        .Editing(editing =>
        {
            // In popup mode the form items below make up the whole editing form. A field without
            // an item there can't be edited, even if it has a column.
            editing.Mode(GridEditMode.Popup);
            editing.Popup(p => p.Title("Produtos/Serviços").ShowTitle(true).Width(800).Height("auto"));
            editing.AllowAdding(true);
            editing.AllowUpdating(true);
            editing.AllowDeleting(true);
            // In the two-column form, id, valor and contabilizarsessoes sit in the left cell. The
            // right cell is either blank or holds nrsessoes, so the checkbox and the session count
            // share one line. The session editor's #,##0 pattern shows whole numbers with
            // grouping; for example, 1200 is shown as 1,200.
            editing.UseIcons(true);            
            // layout do formulário para cadastro
            editing.Form(form => form.Items(items => {

                // grupo de campos
                items.AddGroup()
                        .ColCount(2).ColSpan(2)
                        .Items(groupItems => {

                            // código
                            groupItems.AddSimpleFor(m => m.id).ColSpan(1);

                            // em branco
                            groupItems.AddEmpty().ColSpan(1);

                            // empresa
                            groupItems.AddSimpleFor(m => m.idempresas)
                            .Editor(w => w.Lookup().ShowClearButton(true))
                            .Visible(true).ColSpan(2);

                            // descrição
                            groupItems.AddSimpleFor(m => m.descricao).Visible(true).ColSpan(2);

                            // valor avulso
                            groupItems.AddSimpleFor(m => m.valor)
                            .Editor(w => w.NumberBox().Format("#,##0.00"))
                            .Visible(true).ColSpan(1);

                            // em branco
                            groupItems.AddEmpty().ColSpan(1);

                            // contabilzar sessões
                            groupItems.AddSimpleFor(m => m.contabilizarsessoes)
                            .Editor(w => w.CheckBox())
                            .Visible(true).ColSpan(1);

                            // qtde de sessões
                            groupItems.AddSimpleFor(m => m.nrsessoes)
                            .Editor(w => w.NumberBox().Format("#,##0"))
                            .Visible(true).ColSpan(1);
                        });
            }));
        })
    );

#line default
#line hidden
#line 139 "D:\Repositorio\CALRAZOLanvevel\CALRAZO.Views\Views\ProdutosServicos\Index.cshtml"
            
            // This closes the card and card-body divs that were opened in the script literal
            // before the grid.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Razor sets these injected properties before ExecuteAsync runs.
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
        /// dynamic is object at runtime, which matches the page's object model type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
