using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Zentato.Inspection.Model.Migrations
{
    public partial class Init03 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "TPNT_Store",
                columns: table => new
                {
                    C_ID = table.Column<long>(type: "BIGINT", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    C_StoreCode = table.Column<string>(type: "VARCHAR(255)", nullable: false, comment: "门店编码"),
                    C_StoreName = table.Column<string>(type: "VARCHAR(255)", nullable: false, comment: "门店名称"),
                    C_OrgCode = table.Column<string>(type: "VARCHAR(255)", nullable: false, comment: "业态编码"),
                    C_AreaCode = table.Column<string>(type: "VARCHAR(255)", nullable: false, comment: "区域编码"),
                    C_LicenseCode = table.Column<string>(type: "VARCHAR(255)", nullable: true, comment: "证照编号"),
                    C_TypeCode = table.Column<string>(type: "VARCHAR(255)", nullable: true, comment: "门店类型编码"),
                    C_Remark = table.Column<string>(type: "VARCHAR(255)", nullable: true, comment: "备注"),
                    C_CreateBy = table.Column<string>(type: "VARCHAR(255)", nullable: false),
                    C_CreateDate = table.Column<DateTimeOffset>(type: "TIMESTAMP", nullable: false),
                    C_LastUpdatedBy = table.Column<string>(type: "VARCHAR(255)", nullable: false),
                    C_LastUpdatedDate = table.Column<DateTimeOffset>(type: "TIMESTAMP", nullable: false),
                    LicenseC_ID = table.Column<long>(type: "BIGINT", nullable: true),
                    StoreOrgC_StoreCode = table.Column<string>(type: "VARCHAR(255)", nullable: true),
                    StoreOrgC_OrgCode = table.Column<string>(type: "VARCHAR(255)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TPNT_Store", x => x.C_ID);
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TBDM_Area_C_AreaCode",
                        column: x => x.C_AreaCode,
                        principalTable: "TBDM_Area",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TPNT_StoreOrg_StoreOrgC_StoreCode_StoreOrgC_OrgCo~",
                        columns: x => new { x.StoreOrgC_StoreCode, x.StoreOrgC_OrgCode },
                        principalTable: "TPNT_StoreOrg",
                        principalColumns: new[] { "C_StoreCode", "C_OrgCode" },
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TPNT_Type_C_TypeCode",
                        column: x => x.C_TypeCode,
                        principalTable: "TPNT_Type",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TSYS_License_LicenseC_ID",
                        column: x => x.LicenseC_ID,
                        principalTable: "TSYS_License",
                        principalColumn: "C_ID",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TSYS_User_C_LastUpdatedBy",
                        column: x => x.C_LastUpdatedBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
