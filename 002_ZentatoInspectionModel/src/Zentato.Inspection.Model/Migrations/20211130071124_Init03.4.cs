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
            migrationBuilder.AddColumn<string>(
                name: "C_StoreCode",
                table: "TPNT_Org",
                type: "varchar(20)",
                unicode: false,
                maxLength: 20,
                nullable: true,
                comment: "门店编码")
                .Annotation("MySql:CharSet", "ascii");

            migrationBuilder.CreateTable(
                name: "TPNT_StoreOrg",
                columns: table => new
                {
                    C_StoreCode = table.Column<string>(type: "varchar(20)", unicode: false, maxLength: 20, nullable: false, comment: "门店编码")
                        .Annotation("MySql:CharSet", "ascii"),
                    C_OrgCode = table.Column<string>(type: "varchar(20)", unicode: false, maxLength: 20, nullable: false, comment: "机构编码")
                        .Annotation("MySql:CharSet", "ascii"),
                    C_CreateTime = table.Column<DateTime>(type: "datetime", nullable: false, comment: "填写日期"),
                    C_CreateBy = table.Column<int>(type: "int", nullable: true, comment: "填写人"),
                    C_UpdateTime = table.Column<DateTime>(type: "datetime", nullable: true, comment: "修改日期"),
                    C_UpdateBy = table.Column<int>(type: "int", nullable: true, comment: "修改人")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TPNT_StoreOrg", x => new { x.C_StoreCode, x.C_OrgCode });
                    table.ForeignKey(
                        name: "FK_TPNT_StoreOrg_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "TSYS_LicenseTypePriv",
                columns: table => new
                {
                    C_LicenseTypeCode = table.Column<string>(type: "varchar(20)", unicode: false, maxLength: 20, nullable: false, comment: "证照类型编码")
                        .Annotation("MySql:CharSet", "ascii"),
                    C_PrivilegeCode = table.Column<string>(type: "varchar(50)", unicode: false, maxLength: 50, nullable: false, comment: "权限编码")
                        .Annotation("MySql:CharSet", "ascii"),
                    C_CreateTime = table.Column<DateTime>(type: "datetime", nullable: false, comment: "填写日期"),
                    C_CreateBy = table.Column<int>(type: "int", nullable: true, comment: "填写人"),
                    C_UpdateTime = table.Column<DateTime>(type: "datetime", nullable: true, comment: "修改日期"),
                    C_UpdateBy = table.Column<int>(type: "int", nullable: true, comment: "修改人")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TSYS_LicenseTypePriv", x => new { x.C_LicenseTypeCode, x.C_PrivilegeCode });
                    table.ForeignKey(
                        name: "FK_TSYS_LicenseTypePriv_TSYS_LicenseType_C_LicenseTypeCode",
                        column: x => x.C_LicenseTypeCode,
                        principalTable: "TSYS_LicenseType",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TSYS_LicenseTypePriv_TSYS_Priv_C_PrivilegeCode",
                        column: x => x.C_PrivilegeCode,
                        principalTable: "TSYS_Priv",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TSYS_LicenseTypePriv_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "TSYS_RolePriv",
                columns: table => new
                {
                    C_RoleCode = table.Column<string>(type: "varchar(20)", unicode: false, maxLength: 20, nullable: false, comment: "角色编码")
                        .Annotation("MySql:CharSet", "ascii"),
                    C_PrivilegeCode = table.Column<string>(type: "varchar(50)", unicode: false, maxLength: 50, nullable: false, comment: "权限编码")
                        .Annotation("MySql:CharSet", "ascii"),
                    C_CreateTime = table.Column<DateTime>(type: "datetime", nullable: false, comment: "填写日期"),
                    C_CreateBy = table.Column<int>(type: "int", nullable: true, comment: "填写人"),
                    C_UpdateTime = table.Column<DateTime>(type: "datetime", nullable: true, comment: "修改日期"),
                    C_UpdateBy = table.Column<int>(type: "int", nullable: true, comment: "修改人")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TSYS_RolePriv", x => new { x.C_RoleCode, x.C_PrivilegeCode });
                    table.ForeignKey(
                        name: "FK_TSYS_RolePriv_TSYS_Priv_C_PrivilegeCode",
                        column: x => x.C_PrivilegeCode,
                        principalTable: "TSYS_Priv",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TSYS_RolePriv_TSYS_Role_C_RoleCode",
                        column: x => x.C_RoleCode,
                        principalTable: "TSYS_Role",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TSYS_RolePriv_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
