[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_Compras_Index), @"mvc.1.0.view", @"/Views/Compras/Index.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    #line 7 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    using CALRAZO;
    
    #line default
    #line hidden
    #line 8 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    using CALRAZO.Controllers;
    
    #line default
    #line hidden
    #line 9 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    using CALRAZO.Models;
    
    #line default
    #line hidden
    #line 11 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    using DevExtreme.AspNet.Mvc;
    
    #line default
    #line hidden
    #line 12 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    using DevExtreme.AspNet.Mvc.Factories;
    
    #line default
    #line hidden
    #line 13 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    using System.Linq.Expressions;
    
    #line default
    #line hidden
    #line 14 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 15 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    
    #line default
    #line hidden
    #line 16 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
    
    #line default
    #line hidden
    /// <summary>
    /// The SHA1 values identify the exact contents of Index.cshtml and _ViewImports.cshtml that
    /// this class matches, so editing either file changes them.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0c5907a895e1b693d1e57e34afd9b3bb40cd1526", @"/Views/Compras/Index.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_Compras_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes a master grid of purchases (gridC) and a detail grid of their items (gridCI), and
        /// the detail grid follows the selected purchase. Warning 1998 is silenced because nothing
        /// here is awaited.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            #line 3 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
  
    ViewData["Title"] = "Lançar Compras";

#line default
#line hidden
            WriteLiteral("\r\n");
            // The Js section holds only a line break. The script below is written inline before
            // both grids, so it reaches them only inside the document-ready handler.
            DefineSection("Js", async() => {
                WriteLiteral("\r\n");
            });
            // idComprasSelecionado links the two grids. onSelectionChangedC sets it to the
            // selected purchase id, or to null when nothing is selected, and then reloads gridCI.
            // dtsCILoading and onInitNewRowCI both read it. dtsCILoading keeps any user filter and
            // adds the purchase condition, so with purchase 5 selected, ["qtd", ">", 1] becomes
            // [["qtd", ">", 1], "and", ["idcompras", "=", 5]]. With no selection the condition is
            // idcompras = null, and new items get a null idcompras. onInitNewRowC sets valor and
            // valorpago to 0 because neither can be edited in a gridC row. valorPagarC shows valor
            // minus valorpago with two decimals, so 150.00 minus 50.00 gives 100.00, and a
            // valorpago above valor gives a negative number. Inserting or removing an item reloads
            // gridC so the purchase row shows current values. onClickPagamentos leaves this page
            // in the same tab. The function names here must match the strings given to the grids,
            // including the spelling "onDataErrorOcurred".
            WriteLiteral(@"
<script type=""text/javascript"">
    var dataGridC = null;
    var dataGridCI = null;

    var idComprasSelecionado = null;

    var heightGridC = 600;
    var heightGridCI = 600;

    $(function () {
        dataGridC = $(""#gridC"").dxDataGrid(""instance"");
        dataGridCI = $(""#gridCI"").dxDataGrid(""instance"");

        resizeRegisterEvent(dataGridC, heightGridC);
        resizeRegisterEvent(dataGridCI, heightGridCI);
    });

    const onInitNewRowC = (e) => {
        e.data.id = 0;
        e.data.idempresas = pEmpresa.id;
        e.data.valor = 0;
        e.data.valorpago = 0;
    }

    const onInitNewRowCI = (e) => {
        e.data.id = 0;
        e.data.idcompras = idComprasSelecionado;
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }
    
    const onClickPagamentos = (e) => {
        window.open(`/ComprasPagamentos/Show?idCompras=${e.row.data.id}`, ""_self"");
    }

    const valorPagarC = (e, d) => {
        var valor = d.data.valor;
        var valorPago = d.data.valorpago;
        var aPagar = valor - valorPago;

        e.addClass(""pb-0 mb-0"")
         .append(
             $('<div class=""mb-0 p-0 pl-1"">').append($('<span>').text(formatarDecimal(aPagar, 2)))
          );
    }

    const onSelectionChangedC = (e) => {
        idComprasSelecionado = e.selectedRowsData.length > 0 ? e.selectedRowsData[0].id : null;
        dataGridCI.refresh();
    }

    const onClickAdicionarC = (e) => {
        dataGridC.addRow();
    }

    const onClickAtualizarC = (e) => {
        dataGridC.refresh();
    }

    const onClickAdicionarCI = (e) => {
        dataGridCI.addRow();
    }

    const onClickAtualizarCI = (e) => {
        dataGridCI.refresh();
    }

    const dtsCILoading = (e) => {
        if (e.filter == undefined) {
            e.filter = [""idcompras"", ""="", idComprasSelecionado];
        } else {
            var filternew = [e.filter, ""and"", [""idcompras"", ""="", idComprasSelecionado]];

            e.filter = filternew;
        }
    }

    const onRowInsertedCI = () => {
        dataGridC.refresh();
    }

    const onRowRemovedCI = () => {
        dataGridC.refresh();
    }
</script>

<div class=""card"">
    <div class=""card-header"">
        <h5>Compras</h5>
    </div>
    <div class=""card-body"">
        ");
#line 115 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
   // With RemoteOperations(true), filtering, sorting, paging and the totals below are sent to the
   // Compras Get action, and that action has to apply them. ErrorRowEnabled(false) leaves error
   // reporting to onDataErrorOcurred.
   Write(Html.DevExtreme().DataGrid<Compra>()
            .ID("gridC")
            .OnDataErrorOccurred("onDataErrorOcurred")
            .OnInitNewRow("onInitNewRowC")
            .OnSelectionChanged("onSelectionChangedC")
            .Width("100%")
            .Height(new JS("windowsHeight(heightGridC)"))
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
            .Pager(p => p
                .ShowPageSizeSelector(true)
                .AllowedPageSizes(new[] { 30, 50, 100, 200 })
            )
            .FilterPanel(f => f.Visible(true))
            .HeaderFilter(h => h.Visible(true))
            .Sorting(sorting => sorting.Mode(GridSortingMode.Multiple))
            .Export(e => e.Enabled(true).AllowExportSelectedData(true))
            .DataSource(d => d.Mvc()
                .Controller("Compras")
                .Key("id")
                .LoadAction("Get")
                .InsertAction("Post")
                .UpdateAction("Put")
                .DeleteAction("Delete")
            )
            .Columns(columns => {
                // Width 140 fits three icon buttons.
                columns.Add()
                    .Type(GridCommandColumnType.Buttons)
                    .Width(140)
                    .Buttons(b => {
                        b.Add().Name(GridColumnButtonName.Edit);
                        b.Add().Name(GridColumnButtonName.Delete);
                        // The custom button receives the clicked row in e.row, and
                        // onClickPagamentos takes the purchase id from it.
                        b.Add()
                          .Hint("Pagamentos")
                         .Icon("far fa-money-bill-alt")
                         .OnClick("onClickPagamentos");
                    });

                columns.AddFor(c => c.id)
                    .Width(80)
                    .AllowEditing(false);

                // The company column is hidden and read-only, and its value comes only from
                // onInitNewRowC.
                columns.AddFor(c => c.idempresas)
                    .Width(200)
                    .Lookup(lookup => {
                        lookup.DataSource(d => d.Mvc()
                         .Controller("Empresas")
                         .LoadAction("Get")
                         .Key("id")
                        ).DisplayExpr("razaosocial")
                         .ValueExpr("id");

                    })
                    .AllowEditing(false)
                    .Visible(false);

                // The supplier is the only lookup a user can set in a row. It stores the id and
                // shows razaosocial.
                columns.AddFor(c => c.idcomprasfornecedores)
                   .Width(400)
                   .Lookup(lookup => {
                       lookup.DataSource(d => d.Mvc()
                        .Controller("ComprasFornecedores")
                        .LoadAction("Get")
                        .Key("id")
                       ).DisplayExpr("razaosocial")
                        .ValueExpr("id");

                   })
                   .AllowEditing(true)
                   .Visible(true);

                columns.AddFor(c => c.dtcompra)
                    .Width(100)
                    .AllowEditing(true);

                // valor and valorpago are read-only in the row editor, and new rows start both at
                // 0.
                columns.AddFor(c => c.valor)
                   .Width(110)
                   .Format("#,##0.00")
                   .AllowEditing(false)
                   .Alignment(HorizontalAlignment.Right);


                columns.AddFor(c => c.valorpago)
                    .Width(110)
                    .Format("#,##0.00")
                    .AllowEditing(false)
                    .Alignment(HorizontalAlignment.Right);

                // This column has no data field, and valorPagarC fills each cell from the row's
                // valor and valorpago. Sorting and filtering are off because there is no field to
                // sort or filter by, either locally or on the server.
                columns.Add()
                    .HeaderCellTemplate(new RazorBlock(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("À Pagar");
                        PopWriter();
                    })))
                    .AllowSorting(false)
                    .AllowFiltering(false)
                    .Width(110)
                    .Alignment(HorizontalAlignment.Right)
                    .CellTemplate(new JS("valorPagarC"));

                // This empty last column takes the width left over by the fixed-width columns.
                columns.Add();
            })
            .Editing(editing => {
                // Row mode edits inline, so the Popup and Form settings below take effect only if
                // the mode changes to Popup or Form.
                editing.Mode(GridEditMode.Row);
                editing.Popup(p => {
                    p.Title("Fornecedores")
                     .ShowTitle(true)
                     .Width(800)
                     .Height("auto");
                });
                editing.AllowAdding(true);
                editing.AllowUpdating(true);
                editing.AllowDeleting(true);
                editing.UseIcons(true);
                editing.Form(form => {
                    form.Items(items => {
                        items.AddGroup()
                            .ColCount(2)
                            .ColSpan(2)
                            .Items(groupItems => {
                                groupItems.AddSimpleFor(m => m.id)
                                   .ColSpan(1);

                                groupItems.AddEmpty()
                                    .ColSpan(1);

                                groupItems.AddSimpleFor(m => m.idempresas)
                                    .Editor(w => w.Lookup().ShowClearButton(true))
                                    .Visible(true)
                                    .ColSpan(2);

                                groupItems.AddSimpleFor(m => m.idcomprasfornecedores)
                                    .Editor(w => w.Lookup().ShowClearButton(true))
                                    .Visible(true)
                                    .ColSpan(2);

                                groupItems.AddSimpleFor(m => m.dtcompra)
                                    .ColSpan(1)
                                    .Editor(editor => editor.DateBox());

                                groupItems.AddEmpty()
                                    .ColSpan(1);

                                groupItems.AddSimpleFor(m => m.valor)
                                  .Editor(w => w.NumberBox().Format("#,##0.00"))
                                  .Visible(true)
                                  .ColSpan(1);

                                groupItems.AddSimpleFor(m => m.valorpago)
                                    .Editor(w => w.NumberBox().Format("#,##0.00"))
                                    .Visible(true)
                                    .ColSpan(1);
                            });
                    });
                });
            })
            .Toolbar(toolbar => {
                // Listing items replaces the grid's default toolbar, so adding and refreshing go
                // through these two buttons.
                toolbar.Items(items => {
                    items.Add()
                         .Location(ToolbarItemLocation.After)
                        .Widget(w => w.Button()
                            .Icon("add")
                            .Hint("Adicionar uma Linha")
                            .OnClick("onClickAdicionarC")
                        );

                    items.Add()
                         .Location(ToolbarItemLocation.After)
                        .Widget(w => w.Button()
                            .Icon("refresh")
                            .Hint("Atualizar")
                            .OnClick("onClickAtualizarC")
                        );
                });
            })
            .Summary(s => {
                // With remote operations these sums come from the server and cover all filtered
                // rows, not only the current page.
                s.TotalItems(items => {
                    // DisplayFormat "{0}" shows only the formatted value, without the default
                    // "Sum:" label.
                    items.AddFor(m => m.valor)
                        .SummaryType(SummaryType.Sum)
                        .ValueFormat("#,##0.00")
                        .DisplayFormat("{0}");

                    items.AddFor(m => m.valorpago)
                        .SummaryType(SummaryType.Sum)
                        .ValueFormat("#,##0.00")
                        .DisplayFormat("{0}");
                });
            })
    );

#line default
#line hidden
            WriteLiteral(@"
    </div>
</div>

<div class=""card"">
    <div class=""card-header"">
        <h5>Itens</h5>
    </div>
    <div class=""card-body"">
        ");
#line 280 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\Compras\Index.cshtml"
   // Every load of this grid passes through dtsCILoading, so it shows only items of the selected
   // purchase. Inserting or removing an item also reloads gridC.
   Write(Html.DevExtreme().DataGrid<CompraItem>()
            .ID("gridCI")
            .OnDataErrorOccurred("onDataErrorOcurred")
            .OnInitNewRow("onInitNewRowCI")
            .OnRowInserted("onRowInsertedCI")
            .OnRowRemoved("onRowRemovedCI")
            .Width("100%")
            .Height(new JS("windowsHeight(heightGridCI)"))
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
            .Pager(p => p
                .ShowPageSizeSelector(true)
                .AllowedPageSizes(new[] { 30, 50, 100, 200 })
            )
            .FilterPanel(f => f.Visible(true))
            .HeaderFilter(h => h.Visible(true))
            .Sorting(sorting => sorting.Mode(GridSortingMode.Multiple))
            .Export(e => e.Enabled(true).AllowExportSelectedData(true))
            .DataSource(d => d.RemoteController()
                .Key("id")
                .LoadUrl("/ComprasItens/Get")
                .OnLoading("dtsCILoading")
                .InsertUrl("/ComprasItens/Post")
                .UpdateUrl("/ComprasItens/Put")
                .DeleteUrl("/ComprasItens/Delete")
            )
            .Columns(columns => {
                // Only Delete is offered because AllowUpdating is false, so an item is changed by
                // deleting it and adding it again.
                columns.Add()
                    .Type(GridCommandColumnType.Buttons)
                    .Width(40)
                    .Buttons(b => {
                        b.Add().Name(GridColumnButtonName.Delete);
                    });

                columns.AddFor(c => c.id)
                    .Width(80)
                    .AllowEditing(false);

                // idcompras is hidden and read-only, and onInitNewRowCI fills it from the selected
                // purchase.
                columns.AddFor(c => c.idcompras)
                    .Width(100)
                    .AllowEditing(false)
                    .Visible(false);

                // The product lookup reads the same ComprasProdutos Get action as the products
                // page and shows descricao.
                columns.AddFor(c => c.idcomprasprodutos)
                    .Width(400)
                    .Lookup(lookup => {
                        lookup.DataSource(d => d.RemoteController()
                         .Key("id")
                         .LoadUrl("/ComprasProdutos/Get")
                        ).DisplayExpr("descricao")
                         .ValueExpr("id");

                    })
                   .AllowEditing(true)
                   .Visible(true);

                columns.AddFor(c => c.qtd)
                    .Width(120)
                    .Format("#,##0.00");

                columns.AddFor(c => c.valor)
                    .Width(110)
                    .Format("#,##0.00");

                columns.Add();
            })
            .Editing(editing => {
                editing.Mode(GridEditMode.Row);
                editing.Popup(p => {
                    p.Title("Compras Itens")
                     .ShowTitle(true)
                     .Width(800)
                     .Height("auto");
                });
                editing.AllowAdding(true);
                // Because items cannot be updated, only insert and remove need to reload gridC.
                editing.AllowUpdating(false);
                editing.AllowDeleting(true);
                editing.UseIcons(true);
                editing.Form(form => {
                    form.Items(items => {
                        items.AddGroup()
                            .ColCount(2)
                            .ColSpan(2)
                            .Items(groupItems => {
                                groupItems.AddSimpleFor(m => m.id)
                                   .ColSpan(1);

                                groupItems.AddSimpleFor(m => m.idcompras)
                                   .ColSpan(1);

                                groupItems.AddSimpleFor(m => m.idcomprasprodutos)
                                    .Editor(w => w.Lookup().ShowClearButton(true))
                                    .Visible(true)
                                    .ColSpan(2);

                                groupItems.AddSimpleFor(m => m.qtd)
                                    .Editor(w => w.NumberBox().Format("#,##0.00"))
                                    .Visible(true)
                                    .ColSpan(1);

                                groupItems.AddSimpleFor(m => m.valor)
                                  .Editor(w => w.NumberBox().Format("#,##0.00"))
                                  .Visible(true)
                                  .ColSpan(1);
                            });
                    });
                });
            })
            .Toolbar(toolbar => {
                toolbar.Items(items => {
                    items.Add()
                         .Location(ToolbarItemLocation.After)
                        .Widget(w => w.Button()
                            .Icon("add")
                            .Hint("Adicionar uma Linha")
                            .OnClick("onClickAdicionarCI")
                        );

                    items.Add()
                         .Location(ToolbarItemLocation.After)
                        .Widget(w => w.Button()
                            .Icon("refresh")
                            .Hint("Atualizar")
                            .OnClick("onClickAtualizarCI")
                        );
                });
            })
            .Summary(s => {
                s.TotalItems(items => {
                    // The total adds up the valor column as stored, and qtd plays no part in it.
                    // The filter from dtsCILoading limits it to the selected purchase.
                    items.AddFor(m => m.valor)
                        .SummaryType(SummaryType.Sum)
                        .ValueFormat("#,##0.00")
                        .DisplayFormat("{0}");
                });
            })
    );

#line default
#line hidden
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor runtime sets these services when the page is activated. Html is the route to
        /// the DevExtreme helpers.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
