using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.Migrations
{
    [DbContext(typeof(InspectionDbContext))]
    [Migration("20211130071124_Init03")]
    public partial class Init03 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "TSYS_UserRole",
                columns: table => new
                {
                    C_UserCode = table.Column<string>(type: "varchar(40) CHARACTER SET utf8mb4", maxLength: 40, nullable: false),
                    C_RoleCode = table.Column<string>(type: "varchar(40) CHARACTER SET utf8mb4", maxLength: 40, nullable: false),
                    C_IsCurrent = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    C_CreateBy = table.Column<string>(type: "varchar(40) CHARACTER SET utf8mb4", maxLength: 40, nullable: true),
                    C_CreateTime = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    C_ModifyBy = table.Column<string>(type: "varchar(40) CHARACTER SET utf8mb4", maxLength: 40, nullable: true),
                    C_ModifyTime = table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    C_IsActive = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    C_IsDelete = table.Column<bool>(type: "tinyint(1)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TSYS_UserRole", x => new { x.C_UserCode, x.C_RoleCode });
                    table.ForeignKey(
                        name: "FK_TSYS_UserRole_TSYS_Role_C_RoleCode",
                        column: x => x.C_RoleCode,
                        principalTable: "TSYS_Role",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TSYS_UserRole_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TSYS_UserRole_TSYS_User_C_UserCode",
                        column: x => x.C_UserCode,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                });
        }
    }
}
