using Microsoft.EntityFrameworkCore.Migrations;

namespace Zentato.Inspection.Model.Migrations
{
    public partial class Init03 : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_TDEV_Device_TSYS_User_C_CreateBy",
                table: "TDEV_Device");

            migrationBuilder.DropForeignKey(
                name: "FK_TDEV_Device_TSYS_User_C_LastUpdatedBy",
                table: "TDEV_Device");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_ProdSKU_TSYS_User_C_CreateBy",
                table: "TPRD_ProdSKU");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_ProdSKU_TSYS_User_C_LastUpdatedBy",
                table: "TPRD_ProdSKU");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_Product_TSYS_User_C_CreateBy",
                table: "TPRD_Product");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_Product_TSYS_User_C_LastUpdatedBy",
                table: "TPRD_Product");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_Type_TSYS_User_C_CreateBy",
                table: "TPRD_Type");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_Type_TSYS_User_C_LastUpdatedBy",
                table: "TPRD_Type");

            migrationBuilder.DropForeignKey(
                name: "FK_TDEV_Device_TPRD_Product_C_ProductCode",
                table: "TDEV_Device");

            migrationBuilder.DropTable(
                name: "Report");

            migrationBuilder.DropTable(
                name: "TaskInfoDto");

            migrationBuilder.DropTable(
                name: "TBDM_CodeDetail");

            migrationBuilder.DropTable(
                name: "TBDM_CodeMain");

            migrationBuilder.DropTable(
                name: "TDEV_DevAlert");

            migrationBuilder.DropTable(
                name: "TDEV_DevAlertConfig");

            migrationBuilder.DropTable(
                name: "TDEV_DevData");

            migrationBuilder.DropTable(
                name: "TDEV_DevDataConfig");

            migrationBuilder.DropTable(
                name: "TISP_ContentGroupItem");

            migrationBuilder.DropTable(
                name: "TISP_RecordAlarm");

            migrationBuilder.DropTable(
                name: "TISP_RecordImage");

            migrationBuilder.DropTable(
                name: "TISP_SpotContent");

            migrationBuilder.DropTable(
                name: "TISP_SpotRegion");

            migrationBuilder.DropTable(
                name: "TISP_SpotRoute");

            migrationBuilder.DropTable(
                name: "TISP_SpotUser");

            migrationBuilder.DropTable(
                name: "TPNT_Area");

            migrationBuilder.DropTable(
                name: "TPRD_Log");

            migrationBuilder.DropTable(
                name: "TSEC_Record");

            migrationBuilder.DropTable(
                name: "TSEC_RecordImage");

            migrationBuilder.DropTable(
                name: "TSEC_RecordItem");

            migrationBuilder.DropTable(
                name: "TSYS_LicenseTypePriv");

            migrationBuilder.DropTable(
                name: "TSYS_Message");

            migrationBuilder.DropTable(
                name: "TSYS_Org");

            migrationBuilder.DropTable(
                name: "TSYS_Organize");

            migrationBuilder.DropTable(
                name: "TSYS_Post");

            migrationBuilder.DropTable(
                name: "TSYS_RolePriv");

            migrationBuilder.DropTable(
                name: "TSYS_UserPost");

            migrationBuilder.DropTable(
                name: "TSYS_UserRole");

            migrationBuilder.DropTable(
                name: "TSYS_Version");

            migrationBuilder.DropTable(
                name: "TasksQz");

            migrationBuilder.DropTable(
                name: "TISP_ContentGroup");

            migrationBuilder.DropTable(
                name: "TISP_RecordItem");

            migrationBuilder.DropTable(
                name: "TISP_Region");

            migrationBuilder.DropTable(
                name: "TISP_Route");

            migrationBuilder.DropTable(
                name: "TPNT_Store");

            migrationBuilder.DropTable(
                name: "TSYS_Priv");

            migrationBuilder.DropTable(
                name: "TSYS_Role");

            migrationBuilder.DropTable(
                name: "TISP_Content");

            migrationBuilder.DropTable(
                name: "TISP_Record");

            migrationBuilder.DropTable(
                name: "TBDM_Area");

            migrationBuilder.DropTable(
                name: "TPNT_StoreOrg");

            migrationBuilder.DropTable(
                name: "TPNT_Type");

            migrationBuilder.DropTable(
                name: "TSYS_License");

            migrationBuilder.DropTable(
                name: "TISP_Spot");

            migrationBuilder.DropTable(
                name: "TBDM_City");

            migrationBuilder.DropTable(
                name: "TSYS_LicenseType");

            migrationBuilder.DropTable(
                name: "TBDM_Prov");

            migrationBuilder.DropTable(
                name: "TSYS_User");

            migrationBuilder.DropTable(
                name: "TPRD_Product");

            migrationBuilder.DropTable(
                name: "TDEV_Device");

            migrationBuilder.DropTable(
                name: "TPRD_ProdSKU");

            migrationBuilder.DropTable(
                name: "TPRD_Type");
        }
    }
}
