[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_TreinosGrupos_Show), @"mvc.1.0.view", @"/Views/TreinosGrupos/Show.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using DevExtreme.AspNet.Mvc;
#nullable restore
#line 1 "/Users/dev/Desktop/app-api/CALRAZO.Views/Views/TreinosGrupos/Show.cshtml"
using CALRAZO.Models;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ada4fb77f62db9990739126422c692d409b2c627", @"/Views/TreinosGrupos/Show.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_TreinosGrupos_Show : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CALRAZO.Models.Treino>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in a fixed order: title, an almost empty Js section, the inline script,
        /// the treino card, then the grid. The grid refers to the script's handlers by name.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "/Users/dev/Desktop/app-api/CALRAZO.Views/Views/TreinosGrupos/Show.cshtml"
  
    ViewData["Title"] = "Treinos Grupos";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 8 "/Users/dev/Desktop/app-api/CALRAZO.Views/Views/TreinosGrupos/Show.cshtml"
  
    // The Js section holds only a line break. The handlers the grid names are in the inline script
    // written after it, not here.
    DefineSection("Js", async () => {
            WriteLiteral("\r\n");
    });

#line default
#line hidden
#nullable disable
            // The names given to the grid as strings (onDataErrorOcurred, onInitNewRow,
            // onClickExerciciosGrupos) must match these consts exactly, including the "Ocurred"
            // spelling. The 280 passed to resizeRegisterEvent is the same offset the grid height
            // uses in windowsHeight(280).
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var dataGrid = null;\r\n\r\n    $(function () {\r\n        dataGrid = $(\"#grid\").dxDataGrid(\"instance\");\r\n        resizeRegisterEvent(dataGrid, 280);\r\n    });\r\n\r\n    const onInitNewRow = (e) => {\r\n        e.data.id = 0;\r\n        e.data.idtreinos = ");
#nullable restore
#line 22 "/Users/dev/Desktop/app-api/CALRAZO.Views/Views/TreinosGrupos/Show.cshtml"
                     // Each new row is tied to the treino shown. If Model.id is 7, the script
                     // reads "e.data.idtreinos = 7;" and new rows start with id 0.
                     Write(Model.id);

#line default
#line hidden
#nullable disable
            // Opens the exercises of the clicked group in a new window, keyed by that row's id.
            WriteLiteral(";\r\n    }\r\n\r\n    const onDataErrorOcurred = (e) => {\r\n        Notify(e.error.message, \"error\");\r\n    }\r\n\r\n    const onClickExerciciosGrupos = (e) => {\r\n        window.open(`/ExerciciosGrupos/Show?idTreinosGrupos=${e.row.data.id}`);\r\n    }\r\n\r\n</script>\r\n\r\n");
#nullable restore
#line 35 "/Users/dev/Desktop/app-api/CALRAZO.Views/Views/TreinosGrupos/Show.cshtml"
// The card receives the same Treino model as this page.
Write(await Html.PartialAsync("~/Views/Shared/_CardTreino.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#nullable restore
#line 40 "/Users/dev/Desktop/app-api/CALRAZO.Views/Views/TreinosGrupos/Show.cshtml"
   // With RemoteOperations on, paging, sorting and filtering are sent to the load URL, so Get must
   // apply the load options. Key "id" must name the model's key for Put and Delete to get the
   // right Key.
   Write(Html.DevExtreme().DataGrid<TreinoGrupo>()
            .ID("grid")
            .OnDataErrorOccurred("onDataErrorOcurred")
            .OnInitNewRow("onInitNewRow")
            .Width("100%")
            .Height(new DevExtreme.AspNet.Mvc.JS("windowsHeight(280)"))
            .ErrorRowEnabled(false)
            .Selection(s => s.Mode(DevExtreme.AspNet.Mvc.SelectionMode.Single))
            .RemoteOperations(true)
            .AllowColumnReordering(true)
            .AllowColumnResizing(true)
            .ColumnResizingMode(DevExtreme.AspNet.Mvc.ColumnResizingMode.Widget)
            .ColumnAutoWidth(false)
            .ColumnChooser(cc => cc.Enabled(true))
            .RowAlternationEnabled(true)
            .HoverStateEnabled(true)
            .ShowBorders(true)
            .Paging(p => p.PageSize(30))
            .Pager(p => p.ShowPageSizeSelector(true)
                         .AllowedPageSizes(new[] { 30, 50, 100, 200 }))
            .FilterPanel(f => f.Visible(true))
            .HeaderFilter(h => h.Visible(true))
            .Sorting(sorting => sorting
                .Mode(DevExtreme.AspNet.Mvc.GridSortingMode.Multiple))
            .Export(e => e
                .Enabled(true)
                .AllowExportSelectedData(true)
            )
            .DataSource(d => d.RemoteController()
                .Key("id")
                .LoadUrl("/TreinosGrupos/Get?idTreinos=" + Model.id.ToString())
                .InsertUrl("/TreinosGrupos/Post")
                .UpdateUrl("/TreinosGrupos/Put")
                .DeleteUrl("/TreinosGrupos/Delete")
            )
            .Columns(columns => {
                // 120 px holds the three buttons: edit, delete and exercises.
                columns.Add()
                    .Type(DevExtreme.AspNet.Mvc.GridCommandColumnType.Buttons)
                    .Width(120)
                    .Buttons(b => {
                        b.Add().Name(DevExtreme.AspNet.Mvc.GridColumnButtonName.Edit);
                        b.Add().Name(DevExtreme.AspNet.Mvc.GridColumnButtonName.Delete);
                        b.Add().Hint("Exercícios").Icon("runner").OnClick("onClickExerciciosGrupos");
                    });

                columns.AddFor(c => c.id)
                    .Width(80)
                    .AllowEditing(false);

                // The column is hidden and read-only in the grid. The popup form still shows it as
                // a lookup that loads Treinos/Get by id and displays descricao.
                columns.AddFor(c => c.idtreinos)
                    .Width(200)
                    .Lookup(lookup => lookup
                        .DataSource(d => d.Mvc()
                            .Controller("Treinos")
                            .LoadAction("Get").Key("id"))
                        .DisplayExpr("descricao")
                        .ValueExpr("id")
                    )
                    .AllowEditing(false)
                    .Visible(false);

                columns.AddFor(c => c.descricao)
                    .Width(300);
            })
            .Editing(editing => {
                // Popup mode sends all edits through the form defined below, not through inline
                // cells.
                editing.Mode(DevExtreme.AspNet.Mvc.GridEditMode.Popup);
                editing.Popup(p => p.Title("Treinos Grupos").ShowTitle(true).Width(800).Height("auto"));
                editing.AllowAdding(true);
                editing.AllowUpdating(true);
                editing.AllowDeleting(true);
                editing.UseIcons(true);
                // With ColCount 2, id plus the empty cell fill the first row, so idtreinos and
                // descricao each take a whole row.
                editing.Form(form => form.Items(items => items.AddGroup()
                        .ColCount(2)   
                        .ColSpan(2)
                        .Items(groupItems =>
                        {
                            groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                            groupItems.AddEmpty().ColSpan(1); // Empty cell
                            groupItems.AddSimpleFor(m => m.idtreinos)
                            .Editor(w => w.Lookup().ShowClearButton(true)).Visible(true).ColSpan(2);
                            groupItems.AddSimpleFor(m => m.descricao).Visible(true).ColSpan(2);
                        })
                    )
                );
            })
            );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CALRAZO.Models.Treino> Html { get; private set; }
    }
}
#pragma warning restore 1591
