/*
 * Registers the services the web app needs and builds its request pipeline. ConfigureServices adds
 * DevExpress controls and reporting, MVC with JSON property names kept as declared, and cookie
 * sign-in. Configure then orders the middleware so that routing runs first, then authentication
 * and authorization, and endpoints are matched last.
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using DevExpress.AspNetCore;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Dapper;
using MySql.Data.MySqlClient;
using CALRAZO.Models;
using CALRAZO.Utils;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Authentication.Cookies;
using DevExpress.AspNetCore.Reporting;

namespace CALRAZO
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            
            services.AddDevExpressControls();

            // A null naming policy keeps C# property names unchanged in JSON instead of converting
            // them to camel case.
            services.AddControllersWithViews()
                    .AddJsonOptions(options => options.JsonSerializerOptions.PropertyNamingPolicy = null)
                    .SetCompatibilityVersion(CompatibilityVersion.Version_3_0);

            // Cookies are the default for sign-in, authentication and challenge, so an
            // unauthenticated request to a protected endpoint is redirected to /Account; the
            // cookie expires after 30 minutes.
            services.AddAuthentication(options => {
                options.DefaultSignInScheme = CookieAuthenticationDefaults.AuthenticationScheme;
                options.DefaultAuthenticateScheme = CookieAuthenticationDefaults.AuthenticationScheme;
                options.DefaultChallengeScheme = CookieAuthenticationDefaults.AuthenticationScheme;
            })
            .AddCookie(options => {
                options.LoginPath = new PathString("/Account");
                options.ExpireTimeSpan = TimeSpan.FromMinutes(30);
             });

            // Pages under /Home need a signed-in user, while the /Account page stays open so the
            // login redirect target can itself be reached.
            services.AddMvc().AddRazorPagesOptions(options =>
                 {
                    options.Conventions.AuthorizeFolder("/Home");
                    options.Conventions.AllowAnonymousToPage("/Account");
                });

            services.ConfigureReportingServices(configurator =>
            {
                configurator.ConfigureWebDocumentViewer(viewerConfigurator =>
                {
                    // The document viewer builds report documents through a cached report source
                    // builder.
                    viewerConfigurator.UseCachedReportSourceBuilder();
                });
            });

        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            app.UseDevExpressControls();

            // The OR adds TLS 1.2 to the outbound protocols already enabled rather than replacing
            // them.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseHsts();
            }

            app.UseCors(x => x
                .AllowAnyMethod()
                .AllowAnyHeader()
                .AllowAnyOrigin()); // allow any origin

            app.UseHttpsRedirection();
            app.UseStaticFiles();
            app.UseRouting();

            // Authentication must come after routing and before authorization so the user is known
            // when endpoint policies are checked.
            app.UseAuthentication();
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                // A request to the site root falls through to Account/Index, and id is optional.
                endpoints.MapControllerRoute(
                    name: "default",
                    pattern: "{controller=Account}/{action=Index}/{id?}");
            });
        }
    }
}
