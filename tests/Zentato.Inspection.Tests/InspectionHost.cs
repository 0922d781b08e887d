using System;
using System.Collections.Generic;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zentato.Core.Common.UserClaime;

namespace Zentato.Inspection.Tests
{
    /// <summary>
    /// The started program (Program.cs and its composition root), against the MariaDB of the connection string.
    /// </summary>
    public class InspectionHost : WebApplicationFactory<Program>
    {
        /// <summary>
        /// Reading Server builds and starts the host, so the schema exists before any test in the
        /// collection runs.
        /// </summary>
        public InspectionHost()
        {
            Server.ToString(); // start the host: the schema is created at start
        }

        /// <summary>
        /// A request scope whose signed-in user carries these claims, set on IHttpContextAccessor as a request does.
        /// </summary>
        public SignedIn SignIn(Guid? userId = null, string licence = null, string licenseType = null, string organizeId = null, string userName = "tester")
        {
            // With no userId, each call signs in a new user, so creator checks must pass the id
            // they assert on. The user name claim is always present.
            var claims = new List<Claim>
            {
                new Claim(UserClaimTypes.ApiUserId, (userId ?? Guid.NewGuid()).ToString()),
                new Claim(UserClaimTypes.ApiUserName, userName),
            };
            // The optional claims are added only when given, so a plain SignIn() has no licence,
            // licence type or organization.
            if (licence != null) claims.Add(new Claim(UserClaimTypes.Linsence, licence));
            if (licenseType != null) claims.Add(new Claim(UserClaimTypes.LicenseTypeCode, licenseType));
            if (organizeId != null) claims.Add(new Claim(UserClaimTypes.OrganizeId, organizeId));
            // Each sign-in gets its own scope. Every service from Get<T> shares it, including one
            // DbContext, until the SignedIn is disposed.
            var scope = Services.CreateScope();
            scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext
            {
                User = new ClaimsPrincipal(new ClaimsIdentity(claims, "Test")),
                RequestServices = scope.ServiceProvider,
            };
            return new SignedIn(scope);
        }
    }

    /// <summary>
    /// Owns the scope it is given. Services taken from Get&lt;T&gt; must not be used after Dispose.
    /// </summary>
    public sealed class SignedIn : IDisposable
    {
        private readonly IServiceScope _scope;

        public SignedIn(IServiceScope scope)
        {
            _scope = scope;
        }

        public T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

        public void Dispose() => _scope.Dispose();
    }

    /// <summary>
    /// One InspectionHost and one database serve every class in this collection and are not reset
    /// between tests, so tests key their data on fresh Guids.
    /// </summary>
    [CollectionDefinition(Name)]
    public class InspectionCollection : ICollectionFixture<InspectionHost>
    {
        public const string Name = "inspection";
    }
}
