// Stand-in for DevExtreme's ASP.NET MVC wrappers (DevExtreme.AspNet.Mvc), which no registry here
// serves. One builder serves every context: each fluent method records the widget option of its
// own name in camelCase; nested lambdas become nested option objects or arrays. Rendering writes the
// element and a script that creates the jQuery widget there at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using DevExtreme.AspNet.Mvc.Builders;
using DevExtreme.AspNet.Mvc.Builders.DataSources;
using DevExtreme.AspNet.Mvc.Factories;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DevExtreme.AspNet.Mvc
{
    // A value written into the options as script, not as a string.
    public class JS
    {
        public JS(string expression) { Expression = expression; }
        public string Expression { get; }
    }

    // A Razor template, written into the options as a function that shows its markup.
    public class RazorBlock
    {
        private readonly Func<object, IHtmlContent> _Template;
        public RazorBlock(Func<object, IHtmlContent> template) { _Template = template; }

        /// <summary>
        /// The template runs once on the server with a null model, and the same markup is appended
        /// to every container, so row or cell data never reaches it; DevExtreme's wrappers instead
        /// turn a Razor template into a client template that is rendered for each use with its
        /// data.
        /// </summary>
        public JS Script()
        {
            using var escrita = new StringWriter();
            _Template(null).WriteTo(escrita, HtmlEncoder.Default);
            return new JS($"function(container) {{ $(container).append({OptionsBuilder<object>.Json(escrita.ToString())}); }}");
        }
    }

    public static class HtmlHelperExtensions
    {
        public static WidgetFactory DevExtreme(this IHtmlHelper html) => new WidgetFactory();
    }
}

namespace DevExtreme.AspNet.Mvc.Factories
{
    public class WidgetFactory
    {
        public OptionsBuilder<T> DataGrid<T>() => new OptionsBuilder<T>("dxDataGrid");
        public OptionsBuilder<object> Chart() => new OptionsBuilder<object>("dxChart");
        public OptionsBuilder<object> SelectBox() => new OptionsBuilder<object>("dxSelectBox");
    }
}

namespace DevExtreme.AspNet.Mvc.Builders.DataSources
{
    // d.Mvc().Controller(c).LoadAction(a)... and d.RemoteController().LoadUrl(u)...: a store of
    // DevExtreme's ASP.NET data client, the actions as /{Controller}/{Action}.
    public class DataSourceBuilder
    {
        private readonly Dictionary<string, object> _Opcoes = new Dictionary<string, object>();

        private DataSourceBuilder Set(object valor, [CallerMemberName] string nome = null)
        {
            _Opcoes[char.ToLowerInvariant(nome[0]) + nome.Substring(1)] = valor;
            return this;
        }

        public DataSourceBuilder Mvc() => this;
        public DataSourceBuilder RemoteController() => this;
        public DataSourceBuilder Controller(string valor) => Set(valor);
        public DataSourceBuilder LoadAction(string valor) => Set(valor);
        public DataSourceBuilder InsertAction(string valor) => Set(valor);
        public DataSourceBuilder UpdateAction(string valor) => Set(valor);
        public DataSourceBuilder DeleteAction(string valor) => Set(valor);
        public DataSourceBuilder LoadUrl(string valor) => Set(valor);
        public DataSourceBuilder InsertUrl(string valor) => Set(valor);
        public DataSourceBuilder UpdateUrl(string valor) => Set(valor);
        public DataSourceBuilder DeleteUrl(string valor) => Set(valor);
        public DataSourceBuilder LoadParams(object valor) => Set(valor);
        public DataSourceBuilder Key(string valor) => Set(valor);
        public DataSourceBuilder OnLoading(string funcao) => Set(new JS(funcao));

        internal JS Store()
        {
            // An explicit URL wins over an action, and an action becomes the literal path
            // /{controller}/{action} with no route lookup; DevExtreme's wrappers build action URLs
            // through the application's routing, so areas or custom routes would give other URLs
            // there.
            string Url(string acao, string url) =>
                _Opcoes.TryGetValue(url, out object u) ? (string)u : _Opcoes.TryGetValue(acao, out object a) ? $"/{_Opcoes["controller"]}/{a}" : null;
            var store = new Dictionary<string, object>
            {
                ["key"] = _Opcoes.GetValueOrDefault("key"),
                ["loadUrl"] = Url("loadAction", "loadUrl"),
                ["insertUrl"] = Url("insertAction", "insertUrl"),
                ["updateUrl"] = Url("updateAction", "updateUrl"),
                ["deleteUrl"] = Url("deleteAction", "deleteUrl"),
                ["loadParams"] = _Opcoes.GetValueOrDefault("loadParams"),
                ["onLoading"] = _Opcoes.GetValueOrDefault("onLoading"),
            };
            return new JS($"DevExpress.data.AspNet.createStore({OptionsBuilder<object>.Json(store)})");
        }
    }
}

namespace DevExtreme.AspNet.Mvc.Builders
{
    public class PopupBuilder : OptionsBuilder<object> { }

    public class OptionsBuilder<T> : IHtmlContent
    {
        private readonly Dictionary<string, object> _Opcoes = new Dictionary<string, object>();
        private readonly List<OptionsBuilder<T>> _Itens = new List<OptionsBuilder<T>>();
        private string _Widget, _Colecao, _Id;

        public OptionsBuilder() { }
        public OptionsBuilder(string widget) { _Widget = widget; }

        private OptionsBuilder<T> Set(object valor, [CallerMemberName] string nome = null)
        {
            _Opcoes[char.ToLowerInvariant(nome[0]) + nome.Substring(1)] = valor;
            return this;
        }

        private OptionsBuilder<T> Script(string funcao, [CallerMemberName] string nome = null) => Set(new JS(funcao), nome);

        private OptionsBuilder<T> Objeto(Action<OptionsBuilder<T>> configurar, [CallerMemberName] string nome = null)
        {
            var filho = new OptionsBuilder<T>();
            configurar(filho);
            return Set(filho._Opcoes, nome);
        }

        private OptionsBuilder<T> Lista(Action<OptionsBuilder<T>> configurar, [CallerMemberName] string nome = null)
        {
            var colecao = new OptionsBuilder<T> { _Colecao = nome };
            configurar(colecao);
            return Set(colecao._Itens.Select(i => i._Opcoes).ToList(), nome);
        }

        // Editor(w => w.NumberBox()...) and Widget(w => w.Button()...): the widget and its options.
        private OptionsBuilder<T> Componente(Action<OptionsBuilder<T>> configurar, string tipo, string opcoes)
        {
            var filho = new OptionsBuilder<T>();
            configurar(filho);
            if (filho._Widget != null) _Opcoes[tipo] = filho._Widget;
            if (filho._Opcoes.Count > 0) _Opcoes[opcoes] = filho._Opcoes;
            return this;
        }

        private OptionsBuilder<T> Novo(string campo = null, Type tipo = null, string itemType = null)
        {
            var item = new OptionsBuilder<T>();
            if (campo != null) item._Opcoes[_Colecao == "TotalItems" ? "column" : "dataField"] = campo;
            if (tipo != null && _Colecao == "Columns") item._Opcoes["dataType"] = TipoDeDado(tipo);
            if (itemType != null) item._Opcoes["itemType"] = itemType;
            _Itens.Add(item);
            return item;
        }

        private static string TipoDeDado(Type tipo)
        {
            tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
            if (tipo == typeof(DateTime)) return "date";
            if (tipo == typeof(bool)) return "boolean";
            if (tipo == typeof(string)) return "string";
            return tipo.IsPrimitive || tipo == typeof(decimal) ? "number" : "object";
        }

        private static string Campo<P>(Expression<Func<T, P>> expressao) => ((MemberExpression)expressao.Body).Member.Name;

        // Collections
        public OptionsBuilder<T> Add() => Novo();
        public OptionsBuilder<T> AddFor<P>(Expression<Func<T, P>> expressao) => Novo(Campo(expressao), typeof(P));
        public OptionsBuilder<T> AddSimpleFor<P>(Expression<Func<T, P>> expressao) => Novo(Campo(expressao));
        public OptionsBuilder<T> AddGroup() => Novo(itemType: "group");
        public OptionsBuilder<T> AddEmpty() => Novo(itemType: "empty");
        public OptionsBuilder<T> Columns(Action<OptionsBuilder<T>> configurar) => Lista(configurar);
        public OptionsBuilder<T> Buttons(Action<OptionsBuilder<T>> configurar) => Lista(configurar);
        public OptionsBuilder<T> Items(Action<OptionsBuilder<T>> configurar) => Lista(configurar);
        public OptionsBuilder<T> TotalItems(Action<OptionsBuilder<T>> configurar) => Lista(configurar);
        public OptionsBuilder<T> Series(Action<OptionsBuilder<T>> configurar) => Lista(configurar);

        // Nested option objects
        public OptionsBuilder<T> Selection(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> ColumnChooser(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Paging(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Pager(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> FilterPanel(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> HeaderFilter(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Sorting(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Export(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Editing(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Form(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Lookup(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Toolbar(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Summary(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> CommonSeriesSettings(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> ArgumentAxis(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Grid(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Label(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Legend(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Title(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Tooltip(Action<OptionsBuilder<T>> configurar) => Objeto(configurar);
        public OptionsBuilder<T> Popup(Action<PopupBuilder> configurar)
        {
            var popup = new PopupBuilder();
            configurar(popup);
            return Set(((OptionsBuilder<object>)popup)._Opcoes);
        }

        // Editors and widgets inside a form item or a toolbar item
        public OptionsBuilder<T> Editor(Action<OptionsBuilder<T>> configurar) => Componente(configurar, "editorType", "editorOptions");
        public OptionsBuilder<T> Widget(Action<OptionsBuilder<T>> configurar) => Componente(configurar, "widget", "options");
        public OptionsBuilder<T> Lookup() { _Widget = "dxLookup"; return this; }
        public OptionsBuilder<T> NumberBox() { _Widget = "dxNumberBox"; return this; }
        public OptionsBuilder<T> DateBox() { _Widget = "dxDateBox"; return this; }
        public OptionsBuilder<T> TextArea() { _Widget = "dxTextArea"; return this; }
        public OptionsBuilder<T> CheckBox() { _Widget = "dxCheckBox"; return this; }
        public OptionsBuilder<T> Button() { _Widget = "dxButton"; return this; }

        public OptionsBuilder<T> DataSource(object dados) => Set(dados);
        public OptionsBuilder<T> DataSource(Action<DataSourceBuilder> configurar)
        {
            var loja = new DataSourceBuilder();
            configurar(loja);
            return Set(loja.Store());
        }

        // Event handlers and callbacks, given as the name or text of a script function
        public OptionsBuilder<T> OnClick(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnInitNewRow(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnDataErrorOccurred(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnValueChanged(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnRowInserted(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnRowUpdated(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnRowRemoved(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnEditorPrepared(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnEditorPreparing(string funcao) => Script(funcao);
        public OptionsBuilder<T> OnSelectionChanged(string funcao) => Script(funcao);
        public OptionsBuilder<T> CustomizeTooltip(string funcao) => Script(funcao);
        public OptionsBuilder<T> SetCellValue(string funcao) => Script(funcao);
        public OptionsBuilder<T> CellTemplate(JS funcao) => Set(funcao);
        public OptionsBuilder<T> HeaderCellTemplate(RazorBlock modelo) => Set(modelo.Script());

        // Plain options
        public OptionsBuilder<T> ID(string id) { _Id = id; return this; }
        public OptionsBuilder<T> InputAttr(string nome, string valor) => Set(new Dictionary<string, object> { [nome] = valor });
        public OptionsBuilder<T> Width(object valor) => Set(valor);
        public OptionsBuilder<T> Height(object valor) => Set(valor);
        public OptionsBuilder<T> Visible(bool valor) => Set(valor);
        public OptionsBuilder<T> Enabled(bool valor) => Set(valor);
        public OptionsBuilder<T> ColSpan(int valor) => Set(valor);
        public OptionsBuilder<T> ColCount(int valor) => Set(valor);
        public OptionsBuilder<T> Format(object valor) => Set(valor);
        public OptionsBuilder<T> Mode(object valor) => Set(valor);
        public OptionsBuilder<T> Name(object valor) => Set(valor);
        public OptionsBuilder<T> Type(object valor) => Set(valor);
        public OptionsBuilder<T> Title(string valor) => Set(valor);
        public OptionsBuilder<T> Label(string valor) => Set(valor);
        public OptionsBuilder<T> Text(string valor) => Set(valor);
        public OptionsBuilder<T> Hint(string valor) => Set(valor);
        public OptionsBuilder<T> Icon(string valor) => Set(valor);
        public OptionsBuilder<T> Value(object valor) => Set(valor);
        public OptionsBuilder<T> ValueExpr(string valor) => Set(valor);
        public OptionsBuilder<T> DisplayExpr(string valor) => Set(valor);
        public OptionsBuilder<T> ValueField(string valor) => Set(valor);
        public OptionsBuilder<T> ArgumentField(string valor) => Set(valor);
        public OptionsBuilder<T> ArgumentType(ChartDataType valor) => Set(valor);
        public OptionsBuilder<T> DataType(GridColumnDataType valor) => Set(valor);
        public OptionsBuilder<T> Alignment(HorizontalAlignment valor) => Set(valor);
        public OptionsBuilder<T> HorizontalAlignment(HorizontalAlignment valor) => Set(valor);
        public OptionsBuilder<T> VerticalAlignment(VerticalEdge valor) => Set(valor);
        public OptionsBuilder<T> ItemTextPosition(Position valor) => Set(valor);
        public OptionsBuilder<T> Location(ToolbarItemLocation valor) => Set(valor);
        public OptionsBuilder<T> SummaryType(SummaryType valor) => Set(valor);
        public OptionsBuilder<T> SortOrder(SortOrder valor) => Set(valor);
        public OptionsBuilder<T> SearchMode(CollectionSearchMode valor) => Set(valor);
        public OptionsBuilder<T> Palette(VizPalette valor) => Set(valor);
        public OptionsBuilder<T> DiscreteAxisDivisionMode(DiscreteAxisDivisionMode valor) => Set(valor);
        public OptionsBuilder<T> ColumnResizingMode(ColumnResizingMode valor) => Set(valor);
        public OptionsBuilder<T> ValueFormat(string valor) => Set(valor);
        public OptionsBuilder<T> DisplayFormat(string valor) => Set(valor);
        public OptionsBuilder<T> EditorOptions(object valor) => Set(valor);
        public OptionsBuilder<T> PageSize(int valor) => Set(valor);
        public OptionsBuilder<T> AllowedPageSizes(int[] valor) => Set(valor);
        public OptionsBuilder<T> ShowPageSizeSelector(bool valor) => Set(valor);
        public OptionsBuilder<T> ShowBorders(bool valor) => Set(valor);
        public OptionsBuilder<T> ShowTitle(bool valor) => Set(valor);
        public OptionsBuilder<T> ShowClearButton(bool valor) => Set(valor);
        public OptionsBuilder<T> ShowEditorAlways(bool valor) => Set(valor);
        public OptionsBuilder<T> Shared(bool valor) => Set(valor);
        public OptionsBuilder<T> UseIcons(bool valor) => Set(valor);
        public OptionsBuilder<T> RemoteOperations(bool valor) => Set(valor);
        public OptionsBuilder<T> RowAlternationEnabled(bool valor) => Set(valor);
        public OptionsBuilder<T> HoverStateEnabled(bool valor) => Set(valor);
        public OptionsBuilder<T> ErrorRowEnabled(bool valor) => Set(valor);
        public OptionsBuilder<T> ColumnAutoWidth(bool valor) => Set(valor);
        public OptionsBuilder<T> ValueMarginsEnabled(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowEditing(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowSorting(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowFiltering(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowSearch(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowAdding(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowUpdating(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowDeleting(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowExportSelectedData(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowColumnReordering(bool valor) => Set(valor);
        public OptionsBuilder<T> AllowColumnResizing(bool valor) => Set(valor);

        public void WriteTo(TextWriter writer, HtmlEncoder encoder)
        {
            string id = _Id ?? "dx" + Guid.NewGuid().ToString("N");
            writer.Write($"<div id=\"{encoder.Encode(id)}\"></div>\n<script>$(\"#{id}\").{_Widget}({Json(_Opcoes)});</script>");
        }

        // Options as a script object literal: JS as it is, enums as camelCase names.
        internal static string Json(object valor)
        {
            switch (valor)
            {
                case null: return "null";
                case JS js: return js.Expression;
                case string or DateTime or bool or IFormattable when valor is not Enum:
                    return valor is DateTime data ? $"new Date({Json(data.ToString("s"))})"
                        : JsonSerializer.Serialize(valor, valor.GetType(), new JsonSerializerOptions { Encoder = JavaScriptEncoder.Default });
                case Enum opcao:
                    string nome = opcao.ToString();
                    var descricao = (DescriptionAttribute)Attribute.GetCustomAttribute(opcao.GetType().GetField(nome), typeof(DescriptionAttribute));
                    return Json(descricao?.Description ?? char.ToLowerInvariant(nome[0]) + nome.Substring(1));
                case IDictionary<string, object> opcoes:
                    return "{" + string.Join(", ", opcoes.Where(o => o.Value != null).Select(o => Json(o.Key) + ": " + Json(o.Value))) + "}";
                case IEnumerable lista:
                    return "[" + string.Join(", ", lista.Cast<object>().Select(Json)) + "]";
                default:
                    return Json(valor.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(valor)));
            }
        }
    }
}
