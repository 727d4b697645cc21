// Stand-in for DevExpress reporting (DevExpress.AspNetCore, DevExpress.AspNetCore.Reporting,
// DevExpress.XtraReports, DevExpress.DataAccess.Json), a report renderer that no registry here
// serves. It is a plain stand-in: the service calls let Startup run, the report classes hold the
// named controls, JsonDataSource really fetches its JSON, and the document viewer helper writes
// the report's logo and fetched data as plain HTML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Encodings.Web;
using DevExpress.DataAccess.Json;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;

namespace DevExpress.AspNetCore
{
    public static class DevExpressExtensions
    {
        /// <summary>
        /// Both calls return their argument without registering anything, whereas DevExpress adds
        /// the controls' services and static resources.
        /// </summary>
        public static IServiceCollection AddDevExpressControls(this IServiceCollection services) => services;
        public static IApplicationBuilder UseDevExpressControls(this IApplicationBuilder app) => app;
        public static DevExpressHelper DevExpress(this IHtmlHelper html) => new DevExpressHelper();
    }

    public class DevExpressHelper
    {
        public WebDocumentViewerBuilder WebDocumentViewer(string name) => new WebDocumentViewerBuilder(name);
    }

    public class WebDocumentViewerBuilder : IHtmlContent
    {
        private readonly string _Nome;
        private string _Altura;
        private XtraReport _Relatorio;

        public WebDocumentViewerBuilder(string name) { _Nome = name; }
        public WebDocumentViewerBuilder Height(string height) { _Altura = height; return this; }
        public WebDocumentViewerBuilder Bind(XtraReport report) { _Relatorio = report; return this; }

        /// <summary>
        /// Writes a static div holding the picture boxes' image URLs and the fetched data as nested
        /// tables, in place of DevExpress's interactive viewer and its client script. It reads
        /// DataSource only as this stub's JsonDataSource, and Bind must have been called first.
        /// </summary>
        public void WriteTo(TextWriter writer, HtmlEncoder encoder)
        {
            writer.Write($"<div id=\"{encoder.Encode(_Nome)}\" style=\"min-height:{encoder.Encode(_Altura ?? "")}\">");
            foreach (string logo in _Relatorio.Controles.OfType<XRPictureBox>().Select(p => p.ImageUrl).Where(u => u != null).Distinct())
                writer.Write($"<img src=\"{encoder.Encode(logo)}\" alt=\"\" style=\"max-height:80px\">");
            Escrever(((_Relatorio.DataSource as JsonDataSource)?.Json), writer, encoder);
            writer.Write("</div>");
        }

        // Objects as tables of their fields, lists as one block per element.
        private static void Escrever(JToken token, TextWriter writer, HtmlEncoder encoder)
        {
            switch (token)
            {
                case JObject objeto:
                    writer.Write("<table class=\"table table-sm table-bordered\">");
                    foreach (JProperty campo in objeto.Properties().Where(c => c.Value.Type != JTokenType.Null))
                    {
                        writer.Write($"<tr><th>{encoder.Encode(campo.Name)}</th><td>");
                        Escrever(campo.Value, writer, encoder);
                        writer.Write("</td></tr>");
                    }
                    writer.Write("</table>");
                    break;
                case JArray lista:
                    foreach (JToken item in lista) Escrever(item, writer, encoder);
                    break;
                case null:
                    break;
                default:
                    writer.Write(encoder.Encode(token.ToString()));
                    break;
            }
        }
    }
}

namespace DevExpress.AspNetCore.Reporting
{
    public static class ReportingServicesExtensions
    {
        public static IServiceCollection ConfigureReportingServices(this IServiceCollection services, Action<ReportingConfigurationBuilder> configure)
        {
            // Runs the callback once and returns services unchanged, so no reporting services are
            // registered, unlike DevExpress.
            configure(new ReportingConfigurationBuilder());
            return services;
        }
    }

    public class ReportingConfigurationBuilder
    {
        public ReportingConfigurationBuilder ConfigureWebDocumentViewer(Action<WebDocumentViewerConfigurationBuilder> configure)
        {
            configure(new WebDocumentViewerConfigurationBuilder());
            return this;
        }
    }

    public class WebDocumentViewerConfigurationBuilder
    {
        public WebDocumentViewerConfigurationBuilder UseCachedReportSourceBuilder() => this;
    }
}

namespace DevExpress.DataAccess.Json
{
    public class UriJsonSource
    {
        public UriJsonSource(Uri uri) { Uri = uri; }
        public Uri Uri { get; set; }
    }

    public class JsonDataSource
    {
        public string Name { get; set; }
        public UriJsonSource JsonSource { get; set; }
        public string RootElement { get; set; }
        public JToken Json { get; private set; }

        // Fetches the JSON from the source's address and keeps it.
        public void Fill()
        {
            using var cliente = new HttpClient();
            // Fetches synchronously and keeps the whole document, ignoring RootElement, whereas
            // DevExpress reads data from that element. A failed status throws
            // InvalidOperationException carrying the response body.
            HttpResponseMessage resposta = cliente.GetAsync(JsonSource.Uri).GetAwaiter().GetResult();
            string texto = resposta.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!resposta.IsSuccessStatusCode) throw new InvalidOperationException(texto);
            Json = JToken.Parse(texto);
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XRControl { public string Name { get; set; } }
    public class Band : XRControl { }
    public class DetailBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class DetailReportBand : Band { }
    public class ReportHeaderBand : Band { }
    public class XRTable : XRControl { }
    public class XRTableRow : XRControl { }
    public class XRTableCell : XRControl { }
    public class XRLabel : XRControl { }
    public class XRPageInfo : XRControl { }
    public class XRLine : XRControl { }
    public class XRPictureBox : XRControl { public string ImageUrl { get; set; } }
    public class XRControlStyle { public string Name { get; set; } }

    public class XtraReport
    {
        public object DataSource { get; set; }
        internal List<XRControl> Controles { get; } = new List<XRControl>();
    }
}

namespace DevExpress.XtraReports
{
    // The layout resource is not there: each named control is created empty.
    public class ReportInitializer
    {
        private readonly XtraReport _Relatorio;

        public ReportInitializer(XtraReport report, string resourceName) { _Relatorio = report; }

        public T GetControl<T>(string name) where T : XRControl, new()
        {
            var controle = new T { Name = name };
            _Relatorio.Controles.Add(controle);
            return controle;
        }

        public T GetDataSource<T>(string name) where T : JsonDataSource, new() => new T { Name = name };

        public XRControlStyle GetStyle(string name) => new XRControlStyle { Name = name };
    }
}
