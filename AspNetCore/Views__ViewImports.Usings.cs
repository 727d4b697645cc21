#pragma warning disable 1591

namespace AspNetCore
{
    #line 3 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 5 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    
    #line default
    #line hidden
    #line 6 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http;
    
    #line default
    #line hidden
    #line 8 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Localization;
    
    #line default
    #line hidden
    #line 9 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    using CALRAZO;
    
    #line default
    #line hidden
    #line 10 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    using CALRAZO.Models;
    
    #line default
    #line hidden
    #line 11 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc;
    
    #line default
    #line hidden
    #line 13 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    using DevExtreme.AspNet.Mvc;
    
    #line default
    #line hidden
    #line 14 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 15 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 16 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 17 "C:\Sources\BelteLin\Web\CALRAZO.Views\Views\_ViewImports.cshtml"
    using CALRAZO.Reports;
    
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"568c5018c70d1830ac9a8500d22e0b6e924159fa", @"/Views/_ViewImports.cshtml")]
    public partial class Views__ViewImports
    {
    }
}
#pragma warning restore 1591
