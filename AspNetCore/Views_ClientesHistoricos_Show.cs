/*
 * Renders the "Histórico do Cliente" page for one Cliente (the Model): inline JavaScript handlers,
 * a client card partial, three weight-statistics cards and a DevExtreme DataGrid of that client's
 * ClienteHistorico records. The grid loads, inserts, updates and deletes rows through the
 * ClientesHistoricos endpoints, filtered by Model.id. It calls the script's functions by name for
 * row initialisation, row events, toolbar and command buttons. The script's shared variables
 * dataGrid and popupObservacoes are set in the page-ready handler and in the observations popup.
 * After every insert, update, delete or manual refresh, carregarEstatisticas fetches the
 * statistics again and recolours the goal card.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ClientesHistoricos_Show), @"mvc.1.0.view", @"/Views/ClientesHistoricos/Show.cshtml")]
namespace AspNetCore
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using System.Linq.Expressions;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Razor;
    using DevExtreme.AspNet.Mvc;
    using CALRAZO.Models;

    /// <summary>
    /// Records SHA1 checksums of the Show view and of _ViewImports for the Razor runtime, tying
    /// this type to those two source files.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"69bc6c7e24752efcb7abf62bdddcb8fb6b497cb4", @"/Views/ClientesHistoricos/Show.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public class Views_ClientesHistoricos_Show : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CALRAZO.Models.Cliente>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in document order: layout and title, the script block, the shared client
        /// card, the statistics cards, then the grid markup. Model.id is written into the script
        /// three times and into the grid's load URL, so every request the page makes is scoped to
        /// the one client being viewed.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The layout path is set before any output so the body written below is wrapped by
            // _Main.
            Layout = "~/Views/Shared/_Main.cshtml";
            WriteLiteral("\r\n");
            ViewData["Title"] = "Histórico do Cliente";
            WriteLiteral("\r\n");
            // The "Js" section contains only a newline. The script below goes out as part of the
            // body, so it sits in the page before the grid markup that refers to its functions by
            // name.
            DefineSection("Js", async () => {
                WriteLiteral("\r\n");
            });
            // Opens the inline script. On document ready it takes the grid instance into dataGrid,
            // passes it to resizeRegisterEvent with 520, and loads the statistics once.
            // onInitNewRow seeds each new grid row before the edit popup opens: id 0, and
            // idclientes set to this client's id, which is written into the literal by the next
            // call.
            WriteLiteral(@"
<script type=""text/javascript"">

    var idPerguntaSelecionado = null;
    var dataGrid = null;
    var popupObservacoes = null;

    $(function () {
        dataGrid = $(""#gridClienteHistorico"").dxDataGrid(""instance"");
        resizeRegisterEvent(dataGrid, 520);
        carregarEstatisticas();
    });

    const onInitNewRow = (e) => {
        e.data.id = 0;
        e.data.idclientes = ");
            // Writes the numeric client id straight into the JavaScript source. For a client with
            // id 42 the script reads "e.data.idclientes = 42;".
            Write(Model.id);
            // The four computed measures (imc, basal metabolic rate, daily protein, daily water)
            // start at 0 on a new row. showIMC is the cell template of the second imc column. It
            // asks /Imc/Get for the row's imc with async false, so the request blocks and the
            // coloured description is appended to the cell before the template returns. result.cor
            // supplies the CSS class and result.descricao the text.
            WriteLiteral(@";
        e.data.imc = 0;
        e.data.txmetabolicabasal = 0;
        e.data.qtdproteinadiaria = 0;
        e.data.qtdaguadiaria = 0;
    }

    const onDataErrorOcurred = (e) => {
        Notify(e.error.message, ""error"");
    }

    const showIMC = (itemElement, itemData) => {
        $.get(
            {
                url: '/Imc/Get?Imc=' + itemData.data.imc,
                async: false,
            }
        )
            .done(function (result) {
                itemElement
                    .addClass(""pb-0 mb-0"")
                    .append(
                        $('<div class=""mb-0 p-0 pl-1 ' + result.cor + '"">').append($('<span>').text(result.descricao))
                    );
            })
            .fail(function (xhr) {
                Notify(xhr.responseJSON, ""error"");
            });
    }

    const onClickImprimirDieta = (e) => {
        if (e.row.data.iddietas === 1) {
            Notify(""Dieta não vinculada."", ""error"");
            return;
        }
");
            // Opens the diet or workout report for the row in a new window, keyed by the history
            // row id. A row whose iddietas (or idtreinos) equals 1 gets the "not linked" notice
            // instead and no window opens. upFileFileChange picks PostFrente or PostPerfil from
            // tipo and posts the hidden form's file as multipart data. contentType false and
            // processData false let the browser build the multipart body from the FormData without
            // jQuery serialising it.
            WriteLiteral(@"
        window.open(`/Reports/ShowDieta?idClientesHistoricos=${e.row.data.id}`);
    }

    const onClickImprimirTreino = (e) => {
        if (e.row.data.idtreinos=== 1) {
            Notify(""Treino não vinculado."", ""error"");
            return;
        }

        window.open(`/Reports/ShowTreino?idClientesHistoricos=${e.row.data.id}`);
    }

    const upFileFileChange = (id, tipo) => {
        var url = ""/Fotos"";

        if (tipo === ""frente"") {
            url = `${url}/PostFrente?idClientesHistoricos=${id}`;
        }
        else if (tipo === ""perfil"") {
            url = `${url}/PostPerfil?idClientesHistoricos=${id}`;
        }
        else {
            Notify(""Frente ou Perfil não selecionados"", ""error"");
        }

        $.ajax({
            url: url,
            type: 'post',
            data: new FormData($('#form_' + id).get(0)),
            cache: false,
            contentType: false,
            processData: false,
            success: function (data) {
");
            // After the post starts, the wrapper div "#form" is removed. The FormData was already
            // built from the form, so removing the form does not affect the request.
            // onClickUploadFoto appends a hidden iframe and a form with an invisible .jpg file
            // input whose onchange calls upFileFileChange with the row id and tipo. It then clicks
            // that input from code to open the file picker.
            WriteLiteral("                Notify(data, \"success\");\r\n            },\r\n            error: function (data) {\r\n                Notify(data.responseText, \"error\");\r\n            }\r\n        });\r\n\r\n        $(\"#form\").remove();\r\n    }\r\n\r\n    const onClickUploadFoto = (id, tipo) => {\r\n        $(\'#auxiliar\')\r\n            .append($(\'<div id=\"form\">\')\r\n                .append(\r\n                    $(`<iframe name=\"hiddenFrame_${id}\" width=\"0\" height=\"0\" border=\"0\" style=\"display: none;\"></iframe>`)\r\n                )\r\n                .append(\r\n                    $(`<form id=\"form_${id}\" enctype=\"multipart/form-data\" target=\"hiddenFrame_${id}\">`)\r\n                        .append(\r\n                            $(`<div style=\"height: 0px; width: 0px; overflow: hidden;\"><input name=\"upfile_${id}\" id=\"upfile_${id}\" type=\"file\" accept=\".jpg\" onchange=\"upFileFileChange(\'${id}\',\'${tipo}\')\" /></div>`)\r\n                        )\r\n                ));\r\n\r\n        $(\"#upfile_\" + id).click();\r\n    }\r\n\r\n    const onClickFotoFrente = (e) => {\r\n     ");
            // visualizarFotos builds the photo path from tipo and id, for example id 15 with
            // "frente" gives /imagens/fotos/fotofrente_15.jpg. heightWindow caps the popup height
            // at 940: a 1080px window gives 940, a 700px window gives 700. The "#popup" div is
            // created only when it does not already exist, so repeated views reuse the same popup
            // element.
            WriteLiteral("   onClickUploadFoto(e.row.data.id, \"frente\");\r\n    }\r\n\r\n    const onClickFotoPerfil = (e) => {\r\n        onClickUploadFoto(e.row.data.id, \"perfil\");\r\n    }\r\n\r\n    const visualizarFotos = (id, tipo) => {\r\n        const heightWindow = () => {\r\n            var height = $(window).height();\r\n\r\n            if (height > 940) height = 940;\r\n\r\n            return height;\r\n        }\r\n        var url = `/imagens/fotos`;\r\n\r\n        if (tipo === \"frente\") url = `${url}/fotofrente_${id}.jpg`;\r\n        else if (tipo === \"perfil\") url = `${url}/fotoperfil_${id}.jpg`;\r\n        else {\r\n            Notify(e.error.message, \"Frente ou Perfil não selecionados\");\r\n            return;\r\n        }\r\n\r\n        if ($(\"#popup\").length === 0) {\r\n            $(\"#auxiliar\").append(`<div id=\"popup\">`);\r\n        }\r\n\r\n        $(\"#popup\").dxPopup({\r\n            visible: true,\r\n            hideOnOutsideClick: true,\r\n            resizeEnabled: false,\r\n            height: heightWindow,\r\n            width: 700,\r\n            showTitle: fal");
            // The image is drawn at 660x900 inside a scroll view that fills the 700-wide popup, so
            // a taller image scrolls instead of stretching the popup. onClickAtualizar reloads the
            // grid and the statistics together. onClickEstatisticas opens the statistics page for
            // this client in a new window, with the client id written into the URL by the next
            // calls.
            WriteLiteral(@"se,
            contentTemplate: () => {
                const content = $(""<div />"");
                content.append(
                    $('<img width=""660px"" height=""900px""/>').attr(""src"", url),
                );

                content.dxScrollView({
                    height: ""100%"",
                    width: ""100%""
                });

                return content;
            },
        });

        const popup = $(""#popup"").dxPopup(""instance"");

        popup.show();
    }

    const onClickVisualizarFotoFrente = (e) => {
        visualizarFotos(e.row.data.id, 'frente');
    }

    const onClickVisualizarFotoPerfil = (e) => {
        visualizarFotos(e.row.data.id, 'perfil');
    }

    const onClickAdicionar = (e) => {
        dataGrid.addRow();
    }

    const onClickAtualizar = (e) => {
        dataGrid.refresh();
        carregarEstatisticas();
    }

    const onClickEstatisticas = (e) => {
        window.open(`/ClientesHistoricos/ShowEstatisticas?idCl");
            WriteLiteral("ientes=");
            Write(Model.id);
            // carregarEstatisticas requests the statistics for this client asynchronously. Only
            // the client id, written next, varies between pages.
            WriteLiteral("`);\r\n    }\r\n\r\n    const carregarEstatisticas = () => {\r\n        $.get(\r\n            {\r\n                url: \'/ClientesHistoricos/GetEstatisticas?idClientes=\' + ");
            Write(Model.id);
            // Shows ideal weight, adjusted ideal weight and goal (metapeso) through
            // formatarDecimal with one decimal, followed by "Kg". The goal card's colour comes
            // from metapeso with a ±0.6 band. Above 0.6 the card turns alert-danger; for example
            // 2.3 gives danger. Each branch first strips all four alert classes, so exactly one
            // colour class remains however many times the statistics reload.
            WriteLiteral(@",
                async: true,
            }
        )
            .done(function (result) {
                var pesoIdeal = result.pesoideal;
                var pesoIdealAjustado = result.pesoidealajustado;
                var pesoMeta = result.metapeso;

                $(""#txtPesoIdeal"").text(`${formatarDecimal(pesoIdeal, 1)}Kg`);
                $(""#txtPesoAjustado"").text(`${formatarDecimal(pesoIdealAjustado, 1)}Kg`);
                $(""#txtMeta"").text(`${formatarDecimal(pesoMeta, 1)}Kg`);

                if (pesoMeta > 0.6) {
                    $(""#divMeta"").removeClass(""alert-primary"");
                    $(""#divMeta"").removeClass(""alert-danger"");
                    $(""#divMeta"").removeClass(""alert-success"");
                    $(""#divMeta"").removeClass(""alert-warning"");

                    $(""#divMeta"").addClass(""alert-danger"")
                }
                else if (pesoMeta < -0.6) {
                    $(""#divMeta"").removeClass(""alert-primary"");
                    $");
            // Below -0.6 the card turns alert-warning, and from -0.6 to 0.6 inclusive it turns
            // alert-success: -1.2 gives warning, 0.5 gives success. The three row-event handlers
            // reload the statistics after each successful insert, delete or update, because the
            // values depend on the stored history.
            WriteLiteral(@"(""#divMeta"").removeClass(""alert-danger"");
                    $(""#divMeta"").removeClass(""alert-success"");
                    $(""#divMeta"").removeClass(""alert-warning"");

                    $(""#divMeta"").addClass(""alert-warning"")
                }
                else {
                    $(""#divMeta"").removeClass(""alert-primary"");
                    $(""#divMeta"").removeClass(""alert-danger"");
                    $(""#divMeta"").removeClass(""alert-success"");
                    $(""#divMeta"").removeClass(""alert-warning"");

                    $(""#divMeta"").addClass(""alert-success"")
                }
            })
            .fail(function (xhr) {
                Notify(xhr.responseJSON, ""error"");
            });
    }

    const onRowInserted = (e) => {
        carregarEstatisticas();
    }

    const onRowRemoved = (e) => {
        carregarEstatisticas();
    }

    const onRowUpdated = (e) => {
        carregarEstatisticas();
    }

    const onClickObservacoes = (e) => {
");
            // Builds the observations popup on the "#auxiliar" element. Its text area is prefilled
            // with the row's observacao and is editable. The text area's height is
            // windowsHeight(100) minus 160, leaving room inside the popup for the title and the
            // bottom toolbar. hideOnOutsideClick is false, so the popup closes only through its
            // two buttons.
            WriteLiteral(@"
        $('#auxiliar').dxPopup({
            hideOnOutsideClick: false,
            showTitle: true,
            title: ""Observações"",
            width: ""80%"",
            height: windowsHeight(100),
            resizeEnabled: false,
            position: ""center"",
            dragEnabled: false,
            contentTemplate: () => {
                const content = $(""<div id='textAreaObservacoes' />"").dxTextArea({
                    value: e.row.data.observacao,
                    readOnly: false,
                    width: ""100%"",
                    height: windowsHeight(100)-160,
                });

                return content;
            },
            toolbarItems: [
                {
                    widget: 'dxButton',
                    toolbar: 'bottom',
                    location: 'after',
                    options: {
                        text: 'Salvar',
                        stylingMode: 'outlined',
                        type: 'normal',
          ");
            // Save reads the text area's current value and sends a PUT to the grid's own update
            // URL. It sends the row key and a JSON string of only the observacao field, which is
            // the key/values form the grid's update uses. On success the popup closes and the grid
            // refreshes; on error the message is shown and the popup stays open with the text
            // kept.
            WriteLiteral(@"              onClick() {
                            const txtArea = $(""#textAreaObservacoes"").dxTextArea(""instance"");
                            const valorObservacoes =  txtArea.option('value');

                            $.ajax({
                                type: ""PUT"",
                                url: `/ClientesHistoricos/Put`,
                                data: { key: e.row.data.id, values: JSON.stringify({ observacao: valorObservacoes }) },
                                success: (data) => {
                                    popupObservacoes.hide();
                                    dataGrid.refresh();
                                },
                                error: (xhr) => {
                                    Notify(xhr.responseJSON, ""error"");
                                }
                            });
                        },
                    },
                },
                {
                    widget: 'dxButton',
                    toolba");
            // Cancel only hides the popup; nothing is sent. The popup instance is kept in
            // popupObservacoes so both button handlers can close it. The empty "#auxiliar" div
            // written after the script is the host for the upload forms, the photo popup and the
            // observations popup.
            WriteLiteral(@"r: 'bottom',
                    location: 'after',
                    options: {
                        text: 'Cancelar',
                        stylingMode: 'outlined',
                        type: 'normal',
                        onClick() {
                            popupObservacoes.hide();
                        },
                    },
                },
            ],
        });

        popupObservacoes = $(""#auxiliar"").dxPopup(""instance"");

        popupObservacoes.show();
    }

</script>

<div id=""auxiliar""></div>

");
            // Renders the shared client card with the same Cliente model.
            Write(await Html.PartialAsync("~/Views/Shared/_CardCliente.cshtml", Model));
            // The three statistics cards start at "0kg" with alert-primary. Their text and the
            // goal card's colour are replaced once carregarEstatisticas returns, matched by the
            // txtPesoIdeal, txtPesoAjustado, txtMeta and divMeta ids.
            WriteLiteral(@"

<div class=""card"">
    <div class=""card-body pb-0 mb-0"">
        <div class=""row"">
            <div class=""col-lg-4"">
                <div id=""divPesoIdeal"" class=""alert alert-primary alert-dismissible"">
                    <h5><i class=""icon fas fa-weight""></i> Peso Ideal</h5>
                    <h2 id=""txtPesoIdeal"">0kg</h2>
                </div>
            </div>
            <div class=""col-lg-4"">
                <div id=""divPesoAjustado"" class=""alert alert-primary alert-dismissible"">
                    <h5><i class=""icon fas fa-weight""></i> Peso Ajustado</h5>
                    <h2 id=""txtPesoAjustado"">0kg</h2>
                </div>
            </div>
            <div class=""col-lg-4"">
                <div id=""divMeta"" class=""alert alert-primary alert-dismissible"">
                    <h5><i class=""icon fas fa-weight""></i> Meta</h5>
                    <h2 id=""txtMeta"">0kg</h2>
                </div>
            </div>
        </div>
    </div>
</div>

<div class=""card"">");
            WriteLiteral("\r\n    <div class=\"card-body\">\r\n        ");
            // The grid's ID "gridClienteHistorico" is the one the ready handler looks up, and
            // every event or button handler is named by the string of a function defined in the
            // script above. With RemoteOperations true, paging, sorting and filtering are sent to
            // the load URL, which carries this client's id. Inserts, updates and deletes go to
            // Post, Put and Delete, with "id" as the row key. The grid height comes from
            // windowsHeight(520), the same 520 that is passed to resizeRegisterEvent.
            Write(Html.DevExtreme().DataGrid<ClienteHistorico>()
                .ID("gridClienteHistorico")
                .OnDataErrorOccurred("onDataErrorOcurred")
                .OnInitNewRow("onInitNewRow")
                .OnRowInserted("onRowInserted")
                .OnRowRemoved("onRowRemoved")
                .OnRowUpdated("onRowUpdated")
                .Width("100%")
                .Height(new JS("windowsHeight(520)"))
                .ErrorRowEnabled(false)
                .Selection(s =>
                {
                    // Single selection, so export of selected data covers at most one row.
                    s.Mode(SelectionMode.Single);
                })
                .RemoteOperations(true)
                .AllowColumnReordering(true)
                .AllowColumnResizing(true)
                .ColumnResizingMode(ColumnResizingMode.NextColumn)
                .ColumnAutoWidth(false)
                .ColumnChooser(cc =>
                {
                    // The column chooser lets users show the measurement and text columns that
                    // start hidden.
                    cc.Enabled(true);
                })
                .RowAlternationEnabled(true)
                .HoverStateEnabled(true)
                .ShowBorders(true)
                .Paging(p =>
                {
                    // Pages hold 30 rows by default, and the selector on the next line offers 30,
                    // 50, 100 or 200.
                    p.PageSize(30);
                })
                .Pager(p =>
                {
                    p.ShowPageSizeSelector(true)
                    .AllowedPageSizes(new[] { 30, 50, 100, 200});
                })
                .DataSource(d => d.RemoteController()
                    .Key("id")
                    .LoadUrl("/ClientesHistoricos/Get?idClientes=" + Model.id.ToString())
                    .InsertUrl("/ClientesHistoricos/Post")
                    .UpdateUrl("/ClientesHistoricos/Put")
                    .DeleteUrl("/ClientesHistoricos/Delete"))
                .Toolbar(toolbar =>
                {
                    // Three toolbar buttons at the right: add row, refresh grid and statistics,
                    // open the statistics page.
                    toolbar.Items(items =>
                    {
                        // Opens the grid's popup editor for a new row, which first runs
                        // onInitNewRow.
                        items.Add()
                            .Location(ToolbarItemLocation.After)
                            .Widget(w => w.Button()
                                .Icon("add")
                                .Hint("Adicionar uma Linha")
                                .OnClick("onClickAdicionar"));

                        items.Add()
                            .Location(ToolbarItemLocation.After)
                            .Widget(w => w.Button()
                                .Icon("refresh")
                                .Hint("Atualizar")
                                .OnClick("onClickAtualizar"));

                        items.Add()
                            .Location(ToolbarItemLocation.After)
                            .Widget(w => w.Button()
                                .Icon("fas fa-chart-line")
                                .Hint("Estatísticas")
                                .OnClick("onClickEstatisticas"));
                    });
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
                    // Multiple sorting lets users add columns to the default sort by date, newest
                    // first.
                    sorting.Mode(GridSortingMode.Multiple);
                })
                .Export(e =>
                {
                    e.Enabled(true).AllowExportSelectedData(true);
                })
                .Columns(c => {
                    // First command column: built-in edit and delete, plus a bookmark button that
                    // opens the observations popup for the row.
                    c.Add()
                        .Type(GridCommandColumnType.Buttons)
                        .Width(120)
                        .Buttons(b =>
                        {
                            b.Add().Name(GridColumnButtonName.Edit);
                            b.Add().Name(GridColumnButtonName.Delete);
                            b.Add().Hint("Visualizar Observações")
                                    .Icon("far fa-bookmark")
                                    .OnClick("onClickObservacoes");
                        });

                    // id is shown but read-only; it is the data source key.
                    c.AddFor(m => m.id)
                        .Width(80)
                        .AllowEditing(false);

                    // idclientes is hidden and read-only in the grid; the lookup shows the
                    // client's nome instead of the raw id wherever the column appears.
                    c.AddFor(m => m.idclientes)
                        .Width(200)
                        .Lookup(lookup => {
                            lookup.DataSource(d => d.Mvc().Controller("Clientes").LoadAction("Get").Key("id"));
                            lookup.DisplayExpr("nome");
                            lookup.ValueExpr("id");
                        })
                        .AllowEditing(false)
                        .Visible(false);

                    // Descending sort on dthistorico puts the newest history entry first.
                    c.AddFor(m => m.dthistorico)
                        .Width(120)
                        .SortOrder(SortOrder.Desc);

                    c.AddFor(m => m.altura)
                        .Width(110)
                        .Format("#,##0.00");

                    c.AddFor(m => m.peso)
                        .Width(100)
                        .Format("#,##0.00");

                    // First imc column shows the stored number; the second one below shows its
                    // description.
                    c.AddFor(m => m.imc)
                        .Width(100)
                        .Format("#,##0.00")
                        .AllowEditing(false);

                    // Second imc column: a blank header from the empty template and a cell drawn
                    // by showIMC. Sorting and filtering are off because its text comes from a
                    // per-cell request, not from the stored number. Width is set twice with the
                    // same 200.
                    c.AddFor(m => m.imc)
                        .Width(200)
                        .HeaderCellTemplate(new RazorBlock(item => new HelperResult(async (__razor_template_writer) =>
                        {
                            // PushWriter and PopWriter with nothing between them leave the header
                            // text empty.
                            PushWriter(__razor_template_writer);
                            PopWriter();
                        })))
                        .AllowSorting(false)
                        .AllowFiltering(false)
                        .Width(200)
                        .Alignment(HorizontalAlignment.Center)
                        .CellTemplate(new JS("showIMC"));

                    // Computed measures are read-only in the grid.
                    c.AddFor(m => m.txmetabolicabasal)
                        .Width(120)
                        .Format("#,##0.00")
                        .AllowEditing(false);

                    c.AddFor(m => m.qtdproteinadiaria)
                        .Width(120)
                        .Format("#,##0.00")
                        .AllowEditing(false);

                    c.AddFor(m => m.qtdaguadiaria)
                        .Width(120)
                        .Format("#,##0.00")
                        .AllowEditing(false);

                    // Body measurements start hidden; they can be shown through the column chooser
                    // and are edited in the popup form.
                    c.AddFor(m => m.busto)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.bracoesquerdo)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.bracodireito)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.abdomemsuperior)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.abdomeminferior)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.quadril)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.culote)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.coxaesquerda)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.coxadireita)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.panturrilhaesquerda)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    c.AddFor(m => m.panturrilhadireita)
                        .Width(100)
                        .Format("#,##0.00")
                        .Visible(false);

                    // The four text fields below start hidden as well.
                    c.AddFor(m => m.motivotratamento)
                        .Width(100)
                        .Visible(false);

                    c.AddFor(m => m.alergias)
                        .Width(100)
                        .Visible(false);

                    c.AddFor(m => m.cremesuso)
                        .Width(100)
                        .Visible(false);

                    c.AddFor(m => m.medicamentosuso)
                        .Width(100)
                        .Visible(false);

                    // observacao is edited here or through the bookmark button's popup; both go
                    // through the same update URL.
                    c.AddFor(m => m.observacao)
                        .Width(300)
                        .Visible(false);

                    // Narrow button column placed just before the diet column; its button opens
                    // the diet report for the row.
                    c.Add()
                        .Type(GridCommandColumnType.Buttons)
                        .Width(40)
                        .Alignment(HorizontalAlignment.Left)
                        .Buttons(b =>
                        {
                            b.Add()
                                    .Hint("Imprimir Dieta do Cliente")
                                    .Icon("print")
                                    .OnClick("onClickImprimirDieta");
                        });

                    // Diet lookup from Dietas/Get showing descricao; editable in the grid.
                    c.AddFor(m => m.iddietas)
                        .Width(300)
                        .Lookup(lookup => {
                            lookup.DataSource(d => d.Mvc().Controller("Dietas").LoadAction("Get").Key("id"));
                            lookup.DisplayExpr("descricao");
                            lookup.ValueExpr("id");
                        })
                        .AllowEditing(true)
                        .Visible(true);

                    // Matching print button for the workout sheet, placed just before the workout
                    // column.
                    c.Add()
                        .Type(GridCommandColumnType.Buttons)
                        .Width(40)
                        .Alignment(HorizontalAlignment.Left)
                        .Buttons(b =>
                        {
                            b.Add()
                                    .Hint("Imprimir Ficha de Treino do Cliente")
                                    .Icon("print")
                                    .OnClick("onClickImprimirTreino");
                        });

                    // Workout lookup from Treinos/Get showing descricao; editable in the grid.
                    c.AddFor(m => m.idtreinos)
                        .Width(300)
                        .Lookup(lookup => {
                            lookup.DataSource(d => d.Mvc().Controller("Treinos").LoadAction("Get").Key("id"));
                            lookup.DisplayExpr("descricao");
                            lookup.ValueExpr("id");
                        })
                        .AllowEditing(true)
                        .Visible(true);

                    // Front-photo column: upload opens a file picker and posts the file, view
                    // opens the photo popup.
                    c.Add()
                        .Type(GridCommandColumnType.Buttons)
                        .Width(120)
                        .Alignment(HorizontalAlignment.Left)
                        .HeaderCellTemplate(new RazorBlock(item => new HelperResult(async (__razor_template_writer) =>
                        {
                            // The header text is written into the template's writer, not the page,
                            // between PushWriter and PopWriter.
                            PushWriter(__razor_template_writer);
                            WriteLiteral("Foto de Frente");
                            PopWriter();
                        })))
                        .Buttons(b =>
                        {
                            b.Add()
                                    .Hint("Carregar Foto de Frente")
                                    .Icon("upload")
                                    .OnClick("onClickFotoFrente");

                            b.Add()
                                    .Hint("Visualizar Foto de Frente")
                                    .Icon("card")
                                    .OnClick("onClickVisualizarFotoFrente");
                        });

                    // Profile-photo column, the same as the front column with tipo "perfil".
                    c.Add()
                        .Type(GridCommandColumnType.Buttons)
                        .Width(120)
                        .Alignment(HorizontalAlignment.Left)
                        .HeaderCellTemplate(new RazorBlock(item => new HelperResult(async (__razor_template_writer) =>
                        {
                            PushWriter(__razor_template_writer);
                            WriteLiteral("Foto de Perfil");
                            PopWriter();
                        })))
                        .Buttons(b =>
                        {
                            b.Add()
                                    .Hint("Carregar Foto de Perfil")
                                    .Icon("upload")
                                    .OnClick("onClickFotoPerfil");

                            b.Add()
                                    .Hint("Visualizar Foto de Perfil")
                                    .Icon("card")
                                    .OnClick("onClickVisualizarFotoPerfil");
                        });
                })
                .Editing(editing =>
                {
                    // Edits open in an 800x700 popup titled "Histórico do Cliente" with add,
                    // update and delete allowed. The form below lays out a six-column group; each
                    // row's ColSpans add up to six.
                    editing
                        .Mode(GridEditMode.Popup)
                        .Popup(p => {
                            p.Title("Histórico do Cliente")
                                .ShowTitle(true)
                                .Width(800)
                                .Height(700);
                        })
                        .AllowAdding(true)
                        .AllowUpdating(true)
                        .AllowDeleting(true)
                        .UseIcons(true)
                        .Form(form => form
                            .Items(items => {
                                items.AddGroup()
                                    .ColCount(6)
                                    .ColSpan(2)
                                    .Items(groupItems => {
                                        // id spans 2 and an empty item spans 4 to fill the row, so
                                        // id stands alone on its line.
                                        groupItems.AddSimpleFor(m => m.id)
                                            .ColSpan(2);

                                        groupItems.AddEmpty().ColSpan(4);

                                        // Client lookup with a clear button across the full row.
                                        // onInitNewRow has already set it for new rows.
                                        groupItems.AddSimpleFor(m => m.idclientes)
                                             .Editor(w => w.Lookup()
                                                .ShowClearButton(true))
                                                .Visible(true)
                                                .ColSpan(6);

                                        // Date spans 3 and an empty item fills the other 3.
                                        groupItems.AddSimpleFor(m => m.dthistorico)
                                                .Editor(w => w.DateBox())
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddEmpty().ColSpan(3);

                                        // altura 2 + peso 2 + empty 2 make one row.
                                        groupItems.AddSimpleFor(m => m.altura)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(2);

                                        groupItems.AddSimpleFor(m => m.peso)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(2);

                                        groupItems.AddEmpty().ColSpan(2);

                                        // imc, basal rate, protein and water take 3 columns each,
                                        // two per row.
                                        groupItems.AddSimpleFor(m => m.imc)
                                             .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.txmetabolicabasal)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.qtdproteinadiaria)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.qtdaguadiaria)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        // busto, quadril and culote take 2 each, filling one row.
                                        groupItems.AddSimpleFor(m => m.busto)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(2);

                                        groupItems.AddSimpleFor(m => m.quadril)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(2);

                                        groupItems.AddSimpleFor(m => m.culote)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(2);

                                        // The paired measurements (arms, abdomen, thighs, calves)
                                        // take 3 each, one pair per row.
                                        groupItems.AddSimpleFor(m => m.bracoesquerdo)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.bracodireito)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.abdomemsuperior)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.abdomeminferior)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.coxaesquerda)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.coxadireita)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.panturrilhaesquerda)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        groupItems.AddSimpleFor(m => m.panturrilhadireita)
                                                .Editor(w => w.NumberBox()
                                                    .Format("#,##0.00"))
                                                .Visible(true)
                                                .ColSpan(3);

                                        // Free-text fields take full width with a 50px text area
                                        // each.
                                        groupItems.AddSimpleFor(m => m.motivotratamento)
                                                .ColSpan(6)
                                                .Editor(editor => editor.TextArea().Height(50));

                                        groupItems.AddSimpleFor(m => m.alergias)
                                                .ColSpan(6)
                                                .Editor(editor => editor.TextArea().Height(50));

                                        groupItems.AddSimpleFor(m => m.cremesuso)
                                                .ColSpan(6)
                                                .Editor(editor => editor.TextArea().Height(50));

                                        groupItems.AddSimpleFor(m => m.medicamentosuso)
                                                .ColSpan(6)
                                                .Editor(editor => editor.TextArea().Height(50));

                                        groupItems.AddSimpleFor(m => m.observacao)
                                                .ColSpan(6)
                                                .Editor(editor => editor.TextArea().Height(50));

                                        // Diet and workout lookups with clear buttons, full width,
                                        // using the lookups defined on their grid columns.
                                        groupItems.AddSimpleFor(m => m.iddietas)
                                            .Editor(w => w.Lookup()
                                                .ShowClearButton(true))
                                                .Visible(true)
                                                .ColSpan(6);

                                        groupItems.AddSimpleFor(m => m.idtreinos)
                                            .Editor(w => w.Lookup()
                                                .ShowClearButton(true))
                                                .Visible(true)
                                                .ColSpan(6);
                                    });
                            })
                        );
                })
            );
            // Closes the card body and card that wrap the grid.
            WriteLiteral("\r\n    </div>\r\n</div>\r\n");
        }
        #pragma warning restore 1998

        /// <summary>
        /// The injected helpers below are set by the Razor runtime before ExecuteAsync runs.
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
        /// Html is typed to Cliente; it renders the client card partial and is the entry point of
        /// the DevExtreme grid builder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CALRAZO.Models.Cliente> Html { get; private set; }
    }
}
