#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_ClientesPerguntasRespostas_Show), @"mvc.1.0.view", @"/Views/ClientesPerguntasRespostas/Show.cshtml")]
#pragma warning restore 1591
