/*
 * Builds the host through AddInspection and creates the database schema inside a one-off scope if
 * none exists, then serves requests.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Zentato.Inspection.Api;
using Zentato.Inspection.Model.Entities;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddInspection(builder.Configuration);

var app = builder.Build();
using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<InspectionDbContext>().Database.EnsureCreated();
}
app.Run();

public partial class Program
{
}
