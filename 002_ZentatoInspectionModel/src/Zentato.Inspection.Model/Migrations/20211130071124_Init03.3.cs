using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.Migrations
{
    [DbContext(typeof(InspectionDbContext))]
    [Migration("20211130071124_Init03")]
    public partial class Init03 : Migration
    {
        public Init03()
        {
        }
    }
}
