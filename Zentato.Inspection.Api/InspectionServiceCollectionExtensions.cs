/*
 * Wires up the application. It registers a MySQL context from the "Inspection" connection string,
 * request access with the claims accessor, HttpClient, Node services, AutoMapper and the
 * configuration for the static helpers. It then scans the repository and service assemblies and
 * registers each concrete class under its own interfaces, scoped per request.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Zentato.Inspection.Common.Accessor;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Api
{
    /// <summary>
    /// 组合根：数据库上下文、工作单元、仓储、服务、映射与帮助类的注册
    /// </summary>
    public static class InspectionServiceCollectionExtensions
    {
        public static IServiceCollection AddInspection(this IServiceCollection services, IConfiguration configuration)
        {
            var connectionString = configuration.GetConnectionString("Inspection");
            services.AddDbContext<InspectionDbContext>(options =>
                options.UseMySql(connectionString, ServerVersion.AutoDetect(connectionString)));

            services.AddHttpContextAccessor();
            services.AddScoped<IClaimsAccessor, ClaimsAccessor>();
            services.AddHttpClient();
            services.AddNodeServices();
            // Static helpers read their settings through HelperSettings, which receives the
            // configuration here instead of through injection.
            HelperSettings.Configuration = configuration;
            services.AddAutoMapper(cfg => { }, typeof(InspectionProfile).Assembly);

            // 每个仓储和服务以其接口注册（请求范围）
            AddByInterface(services, typeof(RepositoryBase<>).Assembly);
            AddByInterface(services, typeof(InspectionProfile).Assembly);
            return services;
        }

        private static void AddByInterface(IServiceCollection services, Assembly assembly)
        {
            // Abstract classes and open generic classes such as RepositoryBase<> are skipped
            // because the container cannot construct them directly.
            foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
            {
                // Only non-generic interfaces from Zentato namespaces count, so framework
                // interfaces are not registered. A class with two matching interfaces gets two
                // registrations and a separate instance for each within one scope.
                foreach (var contract in type.GetInterfaces().Where(i => !i.IsGenericType && i.Namespace != null && i.Namespace.StartsWith("Zentato.")))
                {
                    services.AddScoped(contract, type);
                }
            }
        }
    }
}
