// Stand-in for DevExtreme.AspNet.Data / DevExtreme.AspNet.Mvc's DataSourceLoadOptions, which no
// registry here serves: the load options that DevExtreme's JS data store sends in the query string
// (paging, sorting, filtering, grouping, summaries, search), read by a model binder.
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Newtonsoft.Json.Linq;

namespace DevExtreme.AspNet.Data
{
    public class SortingInfo
    {
        public string Selector { get; set; }
        public bool Desc { get; set; }
    }

    public class GroupingInfo : SortingInfo
    {
        public bool? IsExpanded { get; set; }
    }

    public class SummaryInfo
    {
        public string Selector { get; set; }
        public string SummaryType { get; set; }
    }
}

namespace DevExtreme.AspNet.Mvc
{
    using DevExtreme.AspNet.Data;

    [ModelBinder(BinderType = typeof(DataSourceLoadOptionsBinder))]
    public class DataSourceLoadOptions
    {
        public int Skip { get; set; }
        public int Take { get; set; }
        public bool RequireTotalCount { get; set; }
        public bool RequireGroupCount { get; set; }
        public SortingInfo[] Sort { get; set; }
        public GroupingInfo[] Group { get; set; }
        public IList Filter { get; set; }
        public SummaryInfo[] TotalSummary { get; set; }
        public SummaryInfo[] GroupSummary { get; set; }
        public string[] SearchExpr { get; set; }
        public string SearchOperation { get; set; }
        public object SearchValue { get; set; }
    }

    public class DataSourceLoadOptionsBinder : IModelBinder
    {
        public Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var query = bindingContext.HttpContext.Request.Query;
            string Ler(string nome) => query.TryGetValue(nome, out var valor) && !string.IsNullOrEmpty(valor) ? valor.ToString() : null;
            T Json<T>(string nome) => Ler(nome) is string texto ? JToken.Parse(texto).ToObject<T>() : default;

            string searchExpr = Ler("searchExpr");
            // Only these keys are read. select, primaryKey and the other options that DevExtreme's
            // own parser takes are dropped in this stub.
            bindingContext.Result = ModelBindingResult.Success(new DataSourceLoadOptions
            {
                Skip = int.TryParse(Ler("skip"), out int skip) ? skip : 0,
                Take = int.TryParse(Ler("take"), out int take) ? take : 0,
                RequireTotalCount = Ler("requireTotalCount") == "true",
                RequireGroupCount = Ler("requireGroupCount") == "true",
                Sort = Json<SortingInfo[]>("sort"),
                Group = Json<GroupingInfo[]>("group"),
                Filter = Ler("filter") is string filtro ? (IList)Lista(JToken.Parse(filtro)) : null,
                TotalSummary = Json<SummaryInfo[]>("totalSummary"),
                GroupSummary = Json<SummaryInfo[]>("groupSummary"),
                SearchExpr = searchExpr == null ? null : searchExpr.StartsWith("[") ? Json<string[]>("searchExpr") : new[] { searchExpr.Trim('"') },
                SearchOperation = Ler("searchOperation")?.Trim('"'),
                SearchValue = Ler("searchValue") is string busca ? Lista(JToken.Parse(busca)) : null,
            });
            return Task.CompletedTask;
        }

        // A filter is nested arrays of field names, operators and values.
        private static object Lista(JToken token) =>
            token is JArray lista ? lista.Select(Lista).ToList() : ((JValue)token).Value;
    }
}
