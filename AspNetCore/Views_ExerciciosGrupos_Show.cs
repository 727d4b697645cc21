/*
 * Renders the page for one Treino model, showing its card, the card of one TreinoGrupo and an
 * editable DevExtreme grid of that group's ExercicioGrupo rows. ExecuteAsync writes the page in
 * order: title and group lookup, an inline script, the two partial cards, then the grid markup.
 * The group's id is used in two places, the script that fills new rows and the grid's load URL, so
 * both always point at the same group. The grid reads and writes rows through the ExerciciosGrupos
 * controller endpoints, and its lookup column reads TreinosGrupos filtered by the model's id.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ExerciciosGrupos_Show), @"mvc.1.0.view", @"/Views/ExerciciosGrupos/Show.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    using System.Net.Http;
    
    #line default
    #line hidden
    #line 2 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http;
    
    #line default
    #line hidden
    #line 3 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    using System.Threading.Tasks;
    
    #line default
    #line hidden
    #line 4 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc;
    
    #line default
    #line hidden
    #line 5 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Routing;
    
    #line default
    #line hidden
    #line 6 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    using DevExpress.AspNetCore.Reporting;
    
    #line default
    #line hidden
    #line 7 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 8 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    using CALRAZO.Models;
    
    #line default
    #line hidden
    #line 9 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 10 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\_ViewImports.cshtml"
    using DevExtreme.AspNet.Mvc;
    
    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"164acfc3e61023fcfefb5585d4aa6b6a7a0316cc", @"/Views/ExerciciosGrupos/Show.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ExerciciosGrupos_Show : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CALRAZO.Models.Treino>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 1 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\ExerciciosGrupos\Show.cshtml"
  
    // The title is stored in ViewData, where a layout can read it.
    ViewData["Title"] = "Exercícios Grupos";
    // The cast needs ViewBag.TreinoGrupo to hold a TreinoGrupo. A value of another type throws
    // InvalidCastException here. A missing value makes treinoGrupo null, so the first read of
    // treinoGrupo.id below throws NullReferenceException.
    var treinoGrupo = (CALRAZO.Models.TreinoGrupo)ViewBag.TreinoGrupo;

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // The Js section only writes a line break, so the script that follows lands in the
            // page body at this point rather than in the section.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            }
            );
            // The function names declared in this script must match the strings passed to
            // OnInitNewRow and OnDataErrorOccurred on the grid. The 355 given to
            // resizeRegisterEvent matches the 355 in the grid's windowsHeight height, so the
            // initial and resized heights use the same offset. The grid instance is captured on
            // DOM ready, after the grid markup further down exists.
            WriteLiteral(@"
<script type=""text/javascript"">
    var dataGrid = null;

    $(function () {
        dataGrid = $(""#grid"").dxDataGrid(""instance"");
        resizeRegisterEvent(dataGrid, 355);
    });

    const onInitNewRow = (e) => {
        e.data.id = 0;
        e.data.idtreinosgrupos = ");
#nullable restore
#line 16 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\ExerciciosGrupos\Show.cshtml"
                               // This value ends the onInitNewRow statement. Every row added in
                               // the popup starts with id 0 and this group's id, so a Post inserts
                               // it under the group shown on this page.
                               Write(treinoGrupo.id);

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n    }\r\n\r\n    const onDataErrorOcurred = (e) => {\r\n        Notify(e.error.message, \"error\");\r\n    }\r\n</script>\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 24 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\ExerciciosGrupos\Show.cshtml"
// The whole Treino model is passed to the first shared card.
Write(await Html.PartialAsync("~/Views/Shared/_CardTreino.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 25 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\ExerciciosGrupos\Show.cshtml"
// The group taken from ViewBag is passed to the second card, so a null or wrong value fails here
// as well.
Write(await Html.PartialAsync("~/Views/Shared/_CardTreinoGrupo.cshtml", treinoGrupo));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"card\">\r\n    <div class=\"card-body\">\r\n        ");
#nullable restore
#line 29 "D:\Usuario\Desktop\EVVIZO\CALRAZO_01\CALRAZO.Views 1\Views\ExerciciosGrupos\Show.cshtml"
   // RemoteOperations(true) hands paging, sorting and filtering to the Get endpoint, so that
   // endpoint must honour the grid's load options. Key("id") tells the grid which field identifies
   // a row for Put and Delete. The load URL filters by treinoGrupo.id, so only this group's
   // exercises are listed.
   Write(Html.DevExtreme().DataGrid<ExercicioGrupo>()
        .ID("grid")
        .OnDataErrorOccurred("onDataErrorOcurred")
        .OnInitNewRow("onInitNewRow")
        .Width("100%")
        .Height(new JS("windowsHeight(355)"))
        .ErrorRowEnabled(false)
        .Selection(s => s.Mode(DevExtreme.AspNet.Mvc.SelectionMode.Single))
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
                          .LoadUrl($"/ExerciciosGrupos/Get?idTreinosGrupos={treinoGrupo.id}")
                          .InsertUrl("/ExerciciosGrupos/Post")
                          .UpdateUrl("/ExerciciosGrupos/Put")
                          .DeleteUrl("/ExerciciosGrupos/Delete")
        )
        .Columns(columns => {
            // The first column holds only the edit and delete buttons, which work only because
            // editing below allows updating and deleting.
            columns.Add()
                   .Type(GridCommandColumnType.Buttons)
                   .Width(80)
                   .Buttons(b => {
                       b.Add().Name(GridColumnButtonName.Edit);
                       b.Add().Name(GridColumnButtonName.Delete);
                   });
            // The id can't be edited in the grid, so a new row keeps the 0 set in onInitNewRow.
            columns.AddFor(c => c.id)
                   .Width(80)
                   .AllowEditing(false);
            // This column stays hidden and read-only in the grid. Its lookup loads the groups of
            // the current Treino (Model.id) and shows descricao in place of the stored id, which
            // the popup's lookup editor also uses.
            columns.AddFor(c => c.idtreinosgrupos)
                   .Width(200)
                   .Lookup(lookup => lookup
                       .DataSource(d => d.RemoteController()
                                         .Key("id")
                                         .LoadUrl($"/TreinosGrupos/Get?idTreinos={Model.id}")
                       )
                       .DisplayExpr("descricao")
                       .ValueExpr("id")
                    )
                   .AllowEditing(false)
                   .Visible(false);
            columns.AddFor(c => c.descricao)
                   .Width(300);
            columns.AddFor(c => c.quantidade)
                   .Width(300);
            columns.AddFor(c => c.observacoes)
                   .Width(300);
        }
        )
        .Editing(editing => {
            // Adding and editing happen in a popup form rather than in the row.
            editing.Mode(GridEditMode.Popup);
            editing.Popup(p => p.Title("Exercícios Grupos").ShowTitle(true).Width(800).Height("auto"));
            editing.AllowAdding(true);
            editing.AllowUpdating(true);
            editing.AllowDeleting(true);
            editing.UseIcons(true);
            // A single group two columns wide holds the form. The id takes one column and an empty
            // item fills the other, so each later field starts on its own row spanning both
            // columns.
            editing.Form(form => form.Items(items => {
                items.AddGroup()
                     .ColCount(2)
                     .ColSpan(2)
                     .Items(groupItems => {
                         groupItems.AddSimpleFor(m => m.id).ColSpan(1);
                         groupItems.AddEmpty().ColSpan(1);
                         // The group field is editable in the popup through a lookup with a clear
                         // button, even though its grid column is read-only and hidden.
                         groupItems.AddSimpleFor(m => m.idtreinosgrupos)
                                   .Editor(w => w.Lookup().ShowClearButton(true))
                                   .Visible(true)
                                   .ColSpan(2);
                         groupItems.AddSimpleFor(m => m.descricao).Visible(true).ColSpan(2);
                         groupItems.AddSimpleFor(m => m.quantidade).Visible(true).ColSpan(2);
                         groupItems.AddSimpleFor(m => m.observacoes).Visible(true).ColSpan(2);
                     });
            }));
        }));

#line default
#line hidden
#nullable disable
            // These tags close the card div and its body opened before the grid.
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor runtime sets these helper properties before ExecuteAsync runs. Html is typed
        /// to Treino, and the DevExtreme grid and the partial calls above depend on it.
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
        public IHtmlHelper<CALRAZO.Models.Treino> Html { get; private set; }
    }
}
#pragma warning restore 1591
