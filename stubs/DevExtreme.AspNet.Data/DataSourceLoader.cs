// Stand-in for DevExtreme.AspNet.Data's DataSourceLoader and LoadResult, which no registry here
// serves: runs in memory what DevExtreme's widgets ask of a Get action (filter, search, sort,
// group, skip/take, totals and summaries) and answers in the shape the JS data store reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Serialization;
using DevExtreme.AspNet.Mvc;

namespace DevExtreme.AspNet.Data
{
    public class LoadResult
    {
        public IEnumerable data { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? totalCount { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? groupCount { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public object[] summary { get; set; }
    }

    public class Group
    {
        public object key { get; set; }
        public IList items { get; set; }
        public int count { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public object[] summary { get; set; }
    }

    public static class DataSourceLoader
    {
        public static LoadResult Load<T>(IEnumerable<T> source, DataSourceLoadOptions options)
        {
            options ??= new DataSourceLoadOptions();
            // Every row is enumerated in memory and read through reflection. DevExtreme's loader
            // instead builds an expression tree over AsQueryable, so a database provider can run
            // the filter, sort and paging.
            IEnumerable<object> itens = source.Cast<object>();

            if (options.Filter != null && options.Filter.Count > 0)
                itens = itens.Where(item => Avaliar(item, options.Filter));
            if (options.SearchValue != null && options.SearchExpr != null)
                itens = itens.Where(item => options.SearchExpr.Any(campo =>
                    Comparar(Valor(item, campo), options.SearchOperation ?? "contains", options.SearchValue)));

            var ordens = (options.Group ?? new GroupingInfo[0]).Concat(options.Sort ?? new SortingInfo[0]).ToList();
            if (ordens.Count > 0)
            {
                IOrderedEnumerable<object> ordenados = null;
                foreach (SortingInfo ordem in ordens)
                {
                    Func<object, object> chave = item => Valor(item, ordem.Selector);
                    ordenados = ordenados == null
                        ? (ordem.Desc ? itens.OrderByDescending(chave, Comparer.Instance) : itens.OrderBy(chave, Comparer.Instance))
                        : (ordem.Desc ? ordenados.ThenByDescending(chave, Comparer.Instance) : ordenados.ThenBy(chave, Comparer.Instance));
                }
                itens = ordenados;
            }

            List<object> filtrados = itens.ToList();
            var resultado = new LoadResult();
            IEnumerable<object> dados = filtrados;
            bool agrupado = options.Group != null && options.Group.Length > 0;
            if (agrupado)
            {
                List<Group> grupos = Agrupar(filtrados, options.Group, 0, options.GroupSummary);
                if (options.RequireGroupCount) resultado.groupCount = grupos.Count;
                dados = grupos;
            }
            if (options.Skip > 0) dados = dados.Skip(options.Skip);
            if (options.Take > 0) dados = dados.Take(options.Take);

            resultado.data = agrupado ? dados.ToList() : dados.Cast<T>().ToList();
            resultado.totalCount = options.RequireTotalCount ? filtrados.Count : null;
            if (options.TotalSummary != null) resultado.summary = Resumir(filtrados, options.TotalSummary);
            return resultado;
        }

        private static List<Group> Agrupar(List<object> itens, GroupingInfo[] grupos, int nivel, SummaryInfo[] resumos)
        {
            GroupingInfo grupo = grupos[nivel];
            bool ultimo = nivel == grupos.Length - 1;
            return itens.GroupBy(item => Valor(item, grupo.Selector)).Select(g => new Group
            {
                key = g.Key,
                count = g.Count(),
                items = ultimo
                    ? (grupo.IsExpanded == false ? null : g.ToList())
                    : Agrupar(g.ToList(), grupos, nivel + 1, resumos),
                summary = resumos == null ? null : Resumir(g.ToList(), resumos),
            }).ToList();
        }

        private static object[] Resumir(List<object> itens, SummaryInfo[] resumos) =>
            resumos.Select(resumo =>
            {
                if (resumo.SummaryType == "count") return (object)itens.Count;
                var valores = itens.Select(item => Valor(item, resumo.Selector)).Where(v => v != null).Select(Convert.ToDecimal).ToList();
                switch (resumo.SummaryType)
                {
                    case "sum": return valores.Sum();
                    case "min": return valores.Count == 0 ? null : valores.Min();
                    case "max": return valores.Count == 0 ? null : valores.Max();
                    case "avg": return valores.Count == 0 ? null : valores.Average();
                    default: return null;
                }
            }).ToArray();

        /// <summary>
        /// An unknown field name yields null here, so a misspelled selector filters, sorts and
        /// groups as if every value were null. DevExtreme's expression builder throws instead.
        /// </summary>
        private static object Valor(object item, string campo) =>
            campo == null ? item : item.GetType().GetProperty(campo, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)?.GetValue(item);

        // ["campo", "op", valor], ["campo", valor], ["!", filtro], or filters joined by "and"/"or"
        // (adjacent filters with no operator between them are joined by "and").
        private static bool Avaliar(object item, IList filtro)
        {
            if (filtro.Count > 0 && filtro[0] is string operador && operador == "!")
                return !Avaliar(item, (IList)filtro[1]);
            if (filtro.Count > 0 && filtro[0] is string campo)
                return filtro.Count == 2
                    ? Comparar(Valor(item, campo), "=", filtro[1])
                    : Comparar(Valor(item, campo), ((string)filtro[1]).ToLowerInvariant(), filtro[2]);

            bool? resultado = null;
            string juncao = "and";
            foreach (object parte in filtro)
            {
                if (parte is string palavra) { juncao = palavra.ToLowerInvariant(); continue; }
                bool valor = Avaliar(item, (IList)parte);
                resultado = resultado == null ? valor : juncao == "or" ? resultado.Value || valor : resultado.Value && valor;
                juncao = "and";
            }
            return resultado ?? true;
        }

        private static bool Comparar(object atual, string operador, object esperado)
        {
            if (operador is "contains" or "notcontains" or "startswith" or "endswith")
            {
                string texto = Convert.ToString(atual, CultureInfo.InvariantCulture) ?? "";
                string parte = Convert.ToString(esperado, CultureInfo.InvariantCulture) ?? "";
                var modo = StringComparison.OrdinalIgnoreCase;
                return operador switch
                {
                    "contains" => texto.Contains(parte, modo),
                    "notcontains" => !texto.Contains(parte, modo),
                    "startswith" => texto.StartsWith(parte, modo),
                    _ => texto.EndsWith(parte, modo),
                };
            }

            int ordem = Comparer.Instance.Compare(atual, Converter(esperado, atual));
            return operador switch
            {
                "=" => ordem == 0,
                "<>" => ordem != 0,
                "<" => atual != null && esperado != null && ordem < 0,
                ">" => atual != null && esperado != null && ordem > 0,
                "<=" => atual != null && esperado != null && ordem <= 0,
                ">=" => atual != null && esperado != null && ordem >= 0,
                _ => throw new NotSupportedException(operador),
            };
        }

        // Brings a value from the query string to the type of the property it is compared with.
        private static object Converter(object valor, object modelo)
        {
            if (valor == null || modelo == null || valor.GetType() == modelo.GetType()) return valor;
            if (modelo is DateTime) return DateTime.Parse(Convert.ToString(valor, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            if (modelo is bool && valor is string texto) return bool.Parse(texto);
            if (modelo is string) return Convert.ToString(valor, CultureInfo.InvariantCulture);
            return Convert.ChangeType(valor, modelo.GetType(), CultureInfo.InvariantCulture);
        }

        // Orders nulls first, strings without regard to case, numbers of any type by value.
        private class Comparer : IComparer<object>
        {
            public static readonly Comparer Instance = new Comparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
                if (x is string a && y is string b) return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
                if (x is IConvertible && y is IConvertible && !(x is DateTime) && !(x is string) && !(y is string))
                    return Convert.ToDecimal(x).CompareTo(Convert.ToDecimal(y));
                return ((IComparable)x).CompareTo(Converter(y, x));
            }
        }
    }
}
