/*
 * Defines one Entity Framework Core migration step for the MySQL database behind
 * InspectionDbContext, in three overrides that the migrations runtime calls. Up adds a store-code
 * column to TPNT_Org and creates five tables: TPNT_StoreOrg, TSYS_LicenseTypePriv, TSYS_RolePriv,
 * TPNT_Store and TSYS_UserRole. It then adds creation and order timestamps and nine double columns
 * to TOrder and TOrderDot. Down first removes foreign keys that would block drops, then drops
 * tables so that dependents always go before the tables they reference. BuildTargetModel rebuilds
 * the entity model that EF Core treats as the state after this step, and it issues no SQL.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.Migrations
{
    [DbContext(typeof(InspectionDbContext))]
    [Migration("20211130071124_Init03")]
    public partial class Init03 : Migration
    {
        /// <summary>
        /// EF Core creates migration instances itself after finding them through the Migration
        /// attribute, so a public parameterless constructor is required. Nothing needs
        /// initialising, because all the work happens in the three overrides.
        /// </summary>
        public Init03()
        {
        }

        /// <summary>
        /// Runs when the database is migrated forward past this step. Each builder call queues one
        /// schema operation, and the provider emits them as MySQL statements in the order written.
        /// Order therefore matters: a table must be created before any later table whose foreign
        /// key points at it, which is why TPNT_StoreOrg comes before TPNT_Store. Principal tables
        /// referenced but not created in this method must already exist when Up runs, or the
        /// foreign-key statements fail. These are TSYS_User, TSYS_LicenseType, TSYS_Priv,
        /// TSYS_Role, TBDM_Area, TPNT_Type and TSYS_License.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Adds a store code to the existing TPNT_Org table. The column is nullable and has no
            // default, so rows already in the table receive NULL and the ALTER cannot fail on
            // them. unicode: false together with the ascii character set stores one byte per
            // character, so varchar(20) holds at most 20 ASCII characters. The comment argument
            // becomes the MySQL column comment, which reads "store code".
            migrationBuilder.AddColumn<string>(
                name: "C_StoreCode",
                table: "TPNT_Org",
                type: "varchar(20)",
                unicode: false,
                maxLength: 20,
                nullable: true,
                comment: "门店编码")
                .Annotation("MySql:CharSet", "ascii");

            // Creates the table linking store codes to organisation codes. It must exist before
            // TPNT_Store, which declares a composite foreign key into it. Only the two code
            // columns are annotated ascii; every other text in the table falls back to the utf8mb4
            // table default set at the end. C_CreateBy, C_UpdateTime and C_UpdateBy are nullable,
            // so an insert needs only the two codes and C_CreateTime.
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
                    // Composite primary key. One store code may pair with many organisation codes
                    // and the reverse, but each exact pair can be stored once; inserting the same
                    // pair again raises a duplicate-key error. The column order, store code then
                    // org code, is the order in which any referencing foreign key must list its
                    // columns.
                    table.PrimaryKey("PK_TPNT_StoreOrg", x => new { x.C_StoreCode, x.C_OrgCode });
                    // Ties the creator column to TSYS_User.C_UserID. With Restrict, MySQL refuses
                    // to delete a user still named here. C_CreateBy is nullable, so a NULL creator
                    // skips the check entirely. C_UpdateBy has no foreign key and is never checked
                    // against TSYS_User.
                    table.ForeignKey(
                        name: "FK_TPNT_StoreOrg_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Creates the table granting privileges to license types. Privilege codes may be up to
            // 50 ASCII characters, against 20 for license type codes. Both columns form the key,
            // so neither can be NULL even though the rest of the row's audit data is optional.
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
                    // One row per license type and privilege pair. Granting a privilege to a type
                    // that already has it is rejected by the key rather than producing a second
                    // row.
                    table.PrimaryKey("PK_TSYS_LicenseTypePriv", x => new { x.C_LicenseTypeCode, x.C_PrivilegeCode });
                    // The license type code must match an existing TSYS_LicenseType.C_Code. With
                    // Restrict, a license type that still has privilege rows cannot be deleted
                    // until those rows are removed.
                    table.ForeignKey(
                        name: "FK_TSYS_LicenseTypePriv_TSYS_LicenseType_C_LicenseTypeCode",
                        column: x => x.C_LicenseTypeCode,
                        principalTable: "TSYS_LicenseType",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    // The privilege code must match an existing TSYS_Priv.C_Code. Restrict blocks
                    // deleting a privilege while any license type still holds it.
                    table.ForeignKey(
                        name: "FK_TSYS_LicenseTypePriv_TSYS_Priv_C_PrivilegeCode",
                        column: x => x.C_PrivilegeCode,
                        principalTable: "TSYS_Priv",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    // Optional creator link. NULL is accepted, and any other value must be an
                    // existing TSYS_User.C_UserID; that user then cannot be deleted while the row
                    // exists.
                    table.ForeignKey(
                        name: "FK_TSYS_LicenseTypePriv_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Creates the role-to-privilege grant table. It has the same columns and audit fields
            // as TSYS_LicenseTypePriv, with a 20-character role code in place of the license type
            // code.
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
                    // A role holds a given privilege at most once. Because the role code leads the
                    // key, queries filtering by role alone can use the primary-key index, while
                    // queries by privilege alone cannot.
                    table.PrimaryKey("PK_TSYS_RolePriv", x => new { x.C_RoleCode, x.C_PrivilegeCode });
                    // Privilege codes must exist in TSYS_Priv. A privilege granted to any role
                    // cannot be deleted while those grant rows remain.
                    table.ForeignKey(
                        name: "FK_TSYS_RolePriv_TSYS_Priv_C_PrivilegeCode",
                        column: x => x.C_PrivilegeCode,
                        principalTable: "TSYS_Priv",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    // Role codes must exist in TSYS_Role.C_Code. A role's grant rows must be
                    // deleted before the role itself can be.
                    table.ForeignKey(
                        name: "FK_TSYS_RolePriv_TSYS_Role_C_RoleCode",
                        column: x => x.C_RoleCode,
                        principalTable: "TSYS_Role",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    // Audit link to the creating user. As elsewhere in this method, a NULL creator
                    // passes and a non-NULL one must match TSYS_User.C_UserID.
                    table.ForeignKey(
                        name: "FK_TSYS_RolePriv_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Creates the store table. C_ID is a BIGINT that MySQL fills by auto-increment
            // (IdentityColumn), so inserts omit it and the generated value is read back. The
            // VARCHAR(255) text columns carry no per-column character set, so they take the table
            // default utf8mb4. Store code, name, org code, area code and both audit columns are
            // NOT NULL; license code, type, remark and the three link columns accept NULL.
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
                    // The key is the generated C_ID alone. Two rows with the same C_StoreCode are
                    // therefore not rejected by this key.
                    table.PrimaryKey("PK_TPNT_Store", x => x.C_ID);
                    // C_AreaCode is NOT NULL, so every store must point at an existing
                    // TBDM_Area.C_Code. Restrict stops an area from being deleted while any store
                    // still uses it.
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TBDM_Area_C_AreaCode",
                        column: x => x.C_AreaCode,
                        principalTable: "TBDM_Area",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    // Composite foreign key into TPNT_StoreOrg, listing its columns in the same
                    // order as that table's key: store code, then org code. The name ends in a
                    // tilde because it was cut to MySQL's 64-character identifier limit: FK_ (3) +
                    // TPNT_Store_ (11) + TPNT_StoreOrg_ (14) + StoreOrgC_StoreCode_ (20) +
                    // StoreOrgC_OrgCo~ (16) = 64. Both columns are nullable, and MySQL does not
                    // check a composite key while any part is NULL, so a store may stay unlinked.
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TPNT_StoreOrg_StoreOrgC_StoreCode_StoreOrgC_OrgCo~",
                        columns: x => new { x.StoreOrgC_StoreCode, x.StoreOrgC_OrgCode },
                        principalTable: "TPNT_StoreOrg",
                        principalColumns: new[] { "C_StoreCode", "C_OrgCode" },
                        onDelete: ReferentialAction.Restrict);
                    // Optional store type. NULL skips the check; any other value must be an
                    // existing TPNT_Type.C_Code, and a type still in use cannot be deleted.
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TPNT_Type_C_TypeCode",
                        column: x => x.C_TypeCode,
                        principalTable: "TPNT_Type",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    // Optional link from the store to a TSYS_License row through that row's C_ID.
                    // A NULL LicenseC_ID leaves the store unlinked. C_LicenseCode is a separate
                    // text column and is not part of this constraint.
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TSYS_License_LicenseC_ID",
                        column: x => x.LicenseC_ID,
                        principalTable: "TSYS_License",
                        principalColumn: "C_ID",
                        onDelete: ReferentialAction.Restrict);
                    // C_CreateBy is NOT NULL here, so every store must name an existing
                    // TSYS_User.C_UserID as creator at insert time. That user cannot be deleted
                    // while the store exists.
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                    // The last-updated user is NOT NULL as well, so a brand-new store row must
                    // already carry a valid last-updated user, not only after an update.
                    table.ForeignKey(
                        name: "FK_TPNT_Store_TSYS_User_C_LastUpdatedBy",
                        column: x => x.C_LastUpdatedBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Creates the user-to-role assignment table. Unlike the tables above, the character
            // set is written into each column type and no table-level charset annotation is given.
            // datetime(6) keeps microseconds, where the other new tables use plain datetime. The
            // three tinyint(1) columns hold bool flags. C_ModifyTime is NOT NULL, so an insert
            // must supply it before any modification has happened.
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
                    // A user holds a given role at most once. The user code leads the key, so the
                    // role foreign key below needs its own index; MySQL creates one for a foreign
                    // key when no usable index exists.
                    table.PrimaryKey("PK_TSYS_UserRole", x => new { x.C_UserCode, x.C_RoleCode });
                    // Role codes must exist in TSYS_Role.C_Code. With Restrict, a role still
                    // assigned to any user cannot be deleted.
                    table.ForeignKey(
                        name: "FK_TSYS_UserRole_TSYS_Role_C_RoleCode",
                        column: x => x.C_RoleCode,
                        principalTable: "TSYS_Role",
                        principalColumn: "C_Code",
                        onDelete: ReferentialAction.Restrict);
                    // Optional audit link. NULL passes; otherwise the creator must be an existing
                    // user.
                    table.ForeignKey(
                        name: "FK_TSYS_UserRole_TSYS_User_C_CreateBy",
                        column: x => x.C_CreateBy,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                    // The assigned user must exist in TSYS_User. A user with assignment rows
                    // cannot be deleted until those rows are gone.
                    table.ForeignKey(
                        name: "FK_TSYS_UserRole_TSYS_User_C_UserCode",
                        column: x => x.C_UserCode,
                        principalTable: "TSYS_User",
                        principalColumn: "C_UserID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Adds a NOT NULL creation time to TOrderDot. A non-null column needs a value for rows
            // already present, so each existing row receives the default. That default is
            // DateTime.MinValue, 0001-01-01 00:00:00 with Unspecified kind, so no time zone is
            // attached.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreateTime",
                table: "TOrderDot",
                type: "datetime",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // Same rule for TOrder. Orders that existed before this step read 0001-01-01 00:00:00
            // as CreateTime until the application writes a real value.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreateTime",
                table: "TOrder",
                type: "datetime",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // First of nine NOT NULL double columns added to TOrder: CP, CPK, CR, DBS, DBX, DZY,
            // ERank, IK and KYX. Each gets a default of 0.0 so that existing rows can be filled
            // when the column is added. An old order therefore reads 0 for all nine rather than
            // NULL, and a stored 0 looks the same as a value never written.
            migrationBuilder.AddColumn<double>(
                name: "CP",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            // Follows the same default rule as the column above. The nine columns are independent
            // ALTER operations, so each one rewrites the default into existing rows separately.
            migrationBuilder.AddColumn<double>(
                name: "CPK",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "CR",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "DBS",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "DBX",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "DZY",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            // ERank shares the double type and 0.0 default. Nothing in this step ties its value to
            // the other eight columns.
            migrationBuilder.AddColumn<double>(
                name: "ERank",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "IK",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "KYX",
                table: "TOrder",
                type: "double",
                nullable: false,
                defaultValue: 0.0);

            // Adds OrderTime as NOT NULL with the same DateTime.MinValue default. It is the last
            // operation of Up, after all the tables and columns above.
            migrationBuilder.AddColumn<DateTime>(
                name: "OrderTime",
                table: "TOrder",
                type: "datetime",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }

        /// <summary>
        /// Runs when the database is rolled back past this step. Foreign keys that would block
        /// drops are removed first. Tables are then dropped children first: a table is dropped only
        /// after every table with a foreign key into it has gone, because MySQL refuses to drop a
        /// table that another table still references. The names given must match existing
        /// constraint and table names exactly, or the statement fails.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This and the seven drops after it remove the creator and last-updated foreign keys
            // that TDEV_Device, TPRD_ProdSKU, TPRD_Product and TPRD_Type hold to TSYS_User. Those
            // four tables are dropped after TSYS_User, and the drop of TSYS_User would be refused
            // while these constraints remained.
            migrationBuilder.DropForeignKey(
                name: "FK_TDEV_Device_TSYS_User_C_CreateBy",
                table: "TDEV_Device");

            migrationBuilder.DropForeignKey(
                name: "FK_TDEV_Device_TSYS_User_C_LastUpdatedBy",
                table: "TDEV_Device");

            // TPRD_ProdSKU's user links go next. The table itself is one of the last two dropped,
            // well after TSYS_User.
            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_ProdSKU_TSYS_User_C_CreateBy",
                table: "TPRD_ProdSKU");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_ProdSKU_TSYS_User_C_LastUpdatedBy",
                table: "TPRD_ProdSKU");

            // TPRD_Product's user links. The product table is dropped immediately after TSYS_User,
            // so both links must already be gone.
            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_Product_TSYS_User_C_CreateBy",
                table: "TPRD_Product");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_Product_TSYS_User_C_LastUpdatedBy",
                table: "TPRD_Product");

            // TPRD_Type is the final table dropped, so its two user links must be removed here,
            // before TSYS_User.
            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_Type_TSYS_User_C_CreateBy",
                table: "TPRD_Type");

            migrationBuilder.DropForeignKey(
                name: "FK_TPRD_Type_TSYS_User_C_LastUpdatedBy",
                table: "TPRD_Type");

            // Breaks the cycle between devices and products. TDEV_Device references TPRD_Product
            // and TPRD_Product references TDEV_Device, so while both constraints existed neither
            // table could be dropped first. Once this one is gone, TPRD_Product can be dropped
            // first; it still holds its own link to devices, which is allowed because it is the
            // referencing side. TDEV_Device, no longer referenced, follows.
            migrationBuilder.DropForeignKey(
                name: "FK_TDEV_Device_TPRD_Product_C_ProductCode",
                table: "TDEV_Device");

            // The drops begin with tables that nothing else points at. Report holds the
            // TISP_Report entity, as its ToTable mapping in the target model shows, and has no
            // relationships.
            migrationBuilder.DropTable(
                name: "Report");

            // TaskInfoDto references TasksQz through TasksQzId, so it must be dropped before
            // TasksQz, which comes further down.
            migrationBuilder.DropTable(
                name: "TaskInfoDto");

            // TBDM_CodeDetail and TBDM_CodeMain only point outward to TSYS_User, so they can go at
            // any point before TSYS_User is dropped.
            migrationBuilder.DropTable(
                name: "TBDM_CodeDetail");

            migrationBuilder.DropTable(
                name: "TBDM_CodeMain");

            // The device alert, alert-config, data and data-config tables have no foreign keys
            // into them, so their order among themselves does not matter.
            migrationBuilder.DropTable(
                name: "TDEV_DevAlert");

            migrationBuilder.DropTable(
                name: "TDEV_DevAlertConfig");

            migrationBuilder.DropTable(
                name: "TDEV_DevData");

            migrationBuilder.DropTable(
                name: "TDEV_DevDataConfig");

            // TISP_ContentGroupItem references both TISP_Content and TISP_ContentGroup, so it goes
            // well before either of them.
            migrationBuilder.DropTable(
                name: "TISP_ContentGroupItem");

            // TISP_RecordAlarm declares no relationships in the target model and can be dropped at
            // any point.
            migrationBuilder.DropTable(
                name: "TISP_RecordAlarm");

            // TISP_RecordImage references TISP_RecordItem, which is dropped later, so the images
            // must go first.
            migrationBuilder.DropTable(
                name: "TISP_RecordImage");

            // TISP_SpotContent references TISP_Content. Dropping it here clears one of the content
            // table's dependents.
            migrationBuilder.DropTable(
                name: "TISP_SpotContent");

            // TISP_SpotRegion, TISP_SpotRoute and TISP_SpotUser each reference TISP_Spot, and the
            // first two also reference Region and Route. They are dropped before any of those
            // principals.
            migrationBuilder.DropTable(
                name: "TISP_SpotRegion");

            migrationBuilder.DropTable(
                name: "TISP_SpotRoute");

            migrationBuilder.DropTable(
                name: "TISP_SpotUser");

            // TPNT_Area references TPNT_Store through C_StoreCode, so it must be dropped before
            // TPNT_Store.
            migrationBuilder.DropTable(
                name: "TPNT_Area");

            // TPRD_Log references TPRD_Product and TSYS_User, both of which are dropped later.
            migrationBuilder.DropTable(
                name: "TPRD_Log");

            // The three TSEC_ tables have no relationships among themselves in the target model.
            // They only point at TSYS_User.
            migrationBuilder.DropTable(
                name: "TSEC_Record");

            migrationBuilder.DropTable(
                name: "TSEC_RecordImage");

            migrationBuilder.DropTable(
                name: "TSEC_RecordItem");

            // Removes license-type grants, clearing dependents of TSYS_Priv and TSYS_LicenseType
            // before those tables are dropped.
            migrationBuilder.DropTable(
                name: "TSYS_LicenseTypePriv");

            migrationBuilder.DropTable(
                name: "TSYS_Message");

            // TSYS_Org references TPNT_StoreOrg, which is dropped after TPNT_Store has gone.
            migrationBuilder.DropTable(
                name: "TSYS_Org");

            migrationBuilder.DropTable(
                name: "TSYS_Organize");

            migrationBuilder.DropTable(
                name: "TSYS_Post");

            // Role grants go before TSYS_Priv and TSYS_Role, both of which they reference.
            migrationBuilder.DropTable(
                name: "TSYS_RolePriv");

            migrationBuilder.DropTable(
                name: "TSYS_UserPost");

            // User-role assignments go before TSYS_Role and TSYS_User.
            migrationBuilder.DropTable(
                name: "TSYS_UserRole");

            migrationBuilder.DropTable(
                name: "TSYS_Version");

            // TasksQz can be dropped now that TaskInfoDto, its only dependent, is gone.
            migrationBuilder.DropTable(
                name: "TasksQz");

            // TISP_ContentGroup was referenced only by TISP_ContentGroupItem, which has already
            // been dropped.
            migrationBuilder.DropTable(
                name: "TISP_ContentGroup");

            // TISP_RecordItem goes after its images and before TISP_Record and TISP_Content, both
            // of which it references.
            migrationBuilder.DropTable(
                name: "TISP_RecordItem");

            // TISP_Region and TISP_Route were referenced only by the spot link tables, which are
            // already gone.
            migrationBuilder.DropTable(
                name: "TISP_Region");

            migrationBuilder.DropTable(
                name: "TISP_Route");

            // TPNT_Store goes after TPNT_Area. It precedes TPNT_StoreOrg, TBDM_Area, TPNT_Type and
            // TSYS_License, each of which it references.
            migrationBuilder.DropTable(
                name: "TPNT_Store");

            // TSYS_Priv references itself through C_ParentCode. A foreign key from a table to
            // itself does not block dropping that table, and its other dependents, the two grant
            // tables, are already gone.
            migrationBuilder.DropTable(
                name: "TSYS_Priv");

            // TSYS_Role goes after TSYS_RolePriv and TSYS_UserRole.
            migrationBuilder.DropTable(
                name: "TSYS_Role");

            // TISP_Content: its last dependent, TISP_RecordItem, has been dropped.
            migrationBuilder.DropTable(
                name: "TISP_Content");

            // TISP_Record goes after TISP_RecordItem and before TISP_Spot, which it references.
            migrationBuilder.DropTable(
                name: "TISP_Record");

            // TBDM_Area references TBDM_City, so the city table waits until after this drop.
            migrationBuilder.DropTable(
                name: "TBDM_Area");

            // Both dependents of TPNT_StoreOrg, TPNT_Store and TSYS_Org, are gone by this point.
            migrationBuilder.DropTable(
                name: "TPNT_StoreOrg");

            migrationBuilder.DropTable(
                name: "TPNT_Type");

            // TSYS_License depends on TSYS_LicenseType and is dropped before it.
            migrationBuilder.DropTable(
                name: "TSYS_License");

            // TISP_Spot goes after Record, SpotRegion, SpotRoute and SpotUser.
            migrationBuilder.DropTable(
                name: "TISP_Spot");

            // City before province, so the area, city, province chain unwinds from the bottom.
            migrationBuilder.DropTable(
                name: "TBDM_City");

            migrationBuilder.DropTable(
                name: "TSYS_LicenseType");

            migrationBuilder.DropTable(
                name: "TBDM_Prov");

            // TSYS_User is dropped once every table still pointing at it has gone. The only
            // exceptions are the four product and device tables, whose user constraints were
            // removed at the start.
            migrationBuilder.DropTable(
                name: "TSYS_User");

            // Product before device, relying on the constraint drop that broke their cycle.
            // Dropping TPRD_Product also removes its own foreign keys to TDEV_Device and
            // TPRD_ProdSKU.
            migrationBuilder.DropTable(
                name: "TPRD_Product");

            migrationBuilder.DropTable(
                name: "TDEV_Device");

            // TPRD_ProdSKU references TPRD_Type, so TPRD_Type is the last table to go.
            migrationBuilder.DropTable(
                name: "TPRD_ProdSKU");

            migrationBuilder.DropTable(
                name: "TPRD_Type");
        }

        /// <summary>
        /// Describes the complete entity model as it stands after Up, naming entities by string
        /// instead of by CLR type. EF Core exposes it as this migration's target model, and nothing
        /// here runs against the database. The body works in three passes. The first sets
        /// properties, keys, indexes and table names; the second sets relationships. The third
        /// registers collection navigations on principal entities, which the WithMany calls of the
        /// second pass introduce.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 64 is the limit EF Core applies when naming keys, constraints
            // and indexes. It is why the composite store foreign key in Up stops with a tilde at
            // 64 characters. ProductVersion records the EF Core version string that built this
            // model.
            modelBuilder
                .HasAnnotation("Relational:MaxIdentifierLength", 64)
                .HasAnnotation("ProductVersion", "5.0.4");

            // Area lookup: a string key, a required city code, a one-character status and an
            // optional sort order. It sits at the bottom of the province, city, area chain built
            // by the relationships further down.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_Area", b =>
                {
                    // Key properties are always non-null, so the string key needs no IsRequired.
                    // HasMaxLength(20) records the same limit as the varchar(20) column type.
                    b.Property<string>("C_Code")
                        .HasColumnType("varchar(20) CHARACTER SET utf8mb4")
                        .HasMaxLength(20);

                    // IsRequired makes the city code NOT NULL, which matches the required
                    // relationship to TBDM_City configured in the second pass.
                    b.Property<string>("C_CityCode")
                        .IsRequired()
                        .HasColumnType("varchar(20) CHARACTER SET utf8mb4")
                        .HasMaxLength(20);

                    // Names hold up to 50 characters. With utf8mb4, one character may take up to
                    // four bytes.
                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    // The status size comes only from its column type, varchar(1). Unlike C_Name,
                    // no HasMaxLength is recorded in the model.
                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    // int? maps to a nullable int, so an area without a sort value stores NULL.
                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    // Index on the city code, backing the TBDM_City foreign key defined in the
                    // relationship pass.
                    b.HasIndex("C_CityCode");

                    b.ToTable("TBDM_Area");
                });

            // City lookup with the same shape as areas, one level up: each city names a required
            // province code.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_City", b =>
                {
                    b.Property<string>("C_Code")
                        .HasColumnType("varchar(20) CHARACTER SET utf8mb4")
                        .HasMaxLength(20);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    // Required province code, indexed below and tied to TBDM_Prov by a required
                    // relationship with Restrict.
                    b.Property<string>("C_ProvCode")
                        .IsRequired()
                        .HasColumnType("varchar(20) CHARACTER SET utf8mb4")
                        .HasMaxLength(20);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    // Cities are keyed by their own code. Areas refer to that code, so changing a
                    // city's key would break their references.
                    b.HasKey("C_Code");

                    b.HasIndex("C_ProvCode");

                    b.ToTable("TBDM_City");
                });

            // Code detail rows: a 50-character code key; a required main code, name, value,
            // default flag and system flag; and audit columns whose user ids are Guids.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_CodeDetail", b =>
                {
                    b.Property<string>("C_Code")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    // Guid maps to char(36), the hyphenated text form. A plain Guid makes the
                    // creator required, while C_LastUpdatedBy below is Guid? and may be NULL.
                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    // C_Default and C_IsSys are required one-character strings. The model does not
                    // limit which characters they may hold.
                    b.Property<string>("C_Default")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<string>("C_IsSys")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    // The main code is required, but this model gives it no relationship to
                    // TBDM_CodeMain and no index, so the database does not check it.
                    b.Property<string>("C_MainCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    // Values are required and may be up to 255 characters.
                    b.Property<string>("C_Value")
                        .IsRequired()
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    // DateTime maps to datetime(6), keeping microseconds. D_LastUpdatedOn is
                    // nullable, so a row that has never been updated stores NULL there.
                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    // Indexes on both audit columns back the two TSYS_User relationships set in
                    // the second pass.
                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TBDM_CodeDetail");
                });

            // Code header rows: a 50-character code key, a required name and status, optional
            // remark and sort, and the same audit columns as the detail rows.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_CodeMain", b =>
                {
                    b.Property<string>("C_Code")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TBDM_CodeMain");
                });

            // Province lookup, the top of the province, city, area chain. It references nothing
            // and has no index besides its key.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_Prov", b =>
                {
                    b.Property<string>("C_Code")
                        .HasColumnType("varchar(20) CHARACTER SET utf8mb4")
                        .HasMaxLength(20);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.ToTable("TBDM_Prov");
                });

            // Device alert rows keyed by a Guid. The device and config codes are required strings
            // with no relationships or indexes, so the database does not check them.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TDEV_DevAlert", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key means EF Core generates the key value when
                    // an entity is added, instead of expecting the caller to set it.
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_ConfigCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_DeviceCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    // The alert value is required text of up to 100 characters.
                    b.Property<string>("C_Value")
                        .IsRequired()
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.ToTable("TDEV_DevAlert");
                });

            // Alert configuration keyed by a 50-character code, with a required name and status,
            // an optional remark and the usual audit Guids.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TDEV_DevAlertConfig", b =>
                {
                    b.Property<string>("C_Code")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    // Remarks allow up to 1024 characters, larger than the 500 used by many other
                    // tables here.
                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TDEV_DevAlertConfig");
                });

            // Device data rows with the same shape as alerts, except that the value column is
            // capped at 50 characters instead of 100.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TDEV_DevData", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_ConfigCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_DeviceCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Value")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.ToTable("TDEV_DevData");
                });

            // Data configuration with the same columns as alert configuration plus a required
            // interval.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TDEV_DevDataConfig", b =>
                {
                    b.Property<string>("C_Code")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    // I_Interval is a non-nullable int, so every configuration stores a number.
                    // The model does not define its unit.
                    b.Property<int>("I_Interval")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TDEV_DevDataConfig");
                });

            // Devices keyed by a generated Guid code. Each device names a required product through
            // C_ProductCode, forming one side of the two-way device and product link set up in the
            // relationship pass.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TDEV_Device", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    // The machine code is optional text of up to 255 characters.
                    b.Property<string>("C_MachineCode")
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    // The required product Guid. Together with TPRD_Product's required device
                    // Guid, it means a device and its product each have to point at an existing
                    // row of the other.
                    b.Property<Guid>("C_ProductCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    // Index on the product code, backing the product relationship.
                    b.HasIndex("C_ProductCode");

                    b.ToTable("TDEV_Device");
                });

            // Inspection content items: a one-character alarm level, a required name, status and
            // store code, and audit columns.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Content", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // The alarm level is required and exactly one character wide. Its meaning is
                    // not encoded in the model.
                    b.Property<string>("C_AlarmLevel")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    // The store code is a required string with no relationship or index, so it is
                    // not checked against TPNT_Store.
                    b.Property<string>("C_StoreCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TISP_Content");
                });

            // Content groups use G_-prefixed Guid columns for the key and audit users, unlike the
            // C_ prefix elsewhere. The relationship pass therefore names G_CreateBy and
            // G_LastUpdatedBy.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_ContentGroup", b =>
                {
                    b.Property<Guid>("G_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    // The patrol item text is optional and capped at 50 characters.
                    b.Property<string>("C_PatrolItem")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<string>("C_StoreCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<Guid>("G_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("G_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    // I_Sort and I_Type are non-nullable ints, unlike the int? sort columns on the
                    // lookup tables, so every group stores a value.
                    b.Property<int>("I_Sort")
                        .HasColumnType("int");

                    b.Property<int>("I_Type")
                        .HasColumnType("int");

                    b.HasKey("G_ID");

                    b.HasIndex("G_CreateBy");

                    b.HasIndex("G_LastUpdatedBy");

                    b.ToTable("TISP_ContentGroup");
                });

            // Rows linking contents to groups. Each has its own generated Guid key rather than a
            // composite key, and no unique index covers the pair, so the same content and group
            // can be linked more than once.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_ContentGroupItem", b =>
                {
                    b.Property<Guid>("G_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("G_ContentCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("G_ContentGroupCode")
                        .HasColumnType("char(36)");

                    b.HasKey("G_ID");

                    // Index on the content Guid, backing the required content relationship.
                    b.HasIndex("G_ContentCode");

                    // Index on the group Guid, backing the required group relationship.
                    b.HasIndex("G_ContentGroupCode");

                    b.ToTable("TISP_ContentGroupItem");
                });

            // Inspection records. Each points at a spot by Guid, and both audit users are
            // non-nullable Guids, so a new record must carry a last-updated user as well as a
            // creator.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Record", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_SpotCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    // D_LastUpdatedOn is DateTime rather than DateTime? here, so the column is NOT
                    // NULL, unlike the lookup tables.
                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    // Index on the spot Guid, backing the required TISP_Spot relationship.
                    b.HasIndex("C_SpotCode");

                    b.ToTable("TISP_Record");
                });

            // Alarm rows hold a record code and a spot-content code but declare no index or
            // relationship. Neither value is checked by the database.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_RecordAlarm", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_InspectionRecordCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_SpotContentCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.HasKey("C_ID");

                    b.ToTable("TISP_RecordAlarm");
                });

            // Images attached to record items by URL. C_RecordItemCode is indexed and tied to
            // TISP_RecordItem in the relationship pass.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_RecordImage", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // The image URL is required and capped at 200 characters; a longer URL cannot
                    // be stored.
                    b.Property<string>("C_ImageURL")
                        .IsRequired()
                        .HasColumnType("varchar(200) CHARACTER SET utf8mb4")
                        .HasMaxLength(200);

                    b.Property<Guid>("C_RecordItemCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.HasKey("C_ID");

                    b.HasIndex("C_RecordItemCode");

                    b.ToTable("TISP_RecordImage");
                });

            // Items within an inspection record, each tying a record (C_RecordCode) to a content
            // item (C_ContentCode), with free text in longtext columns.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_RecordItem", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_ContentCode")
                        .HasColumnType("char(36)");

                    // The creator is a Guid stored in a char(50) column with a max length of 50.
                    // It is still a required relationship to TSYS_User.
                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(50)")
                        .HasMaxLength(50);

                    // longtext has no declared maximum, so the inspection content and remark
                    // accept any length MySQL allows for that type.
                    b.Property<string>("C_InspectionContent")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(50)")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_RecordCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_ContentCode");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    // Index on the record Guid. With the content, creator and updater indexes,
                    // each of the four required relationships has a backing index.
                    b.HasIndex("C_RecordCode");

                    b.ToTable("TISP_RecordItem");
                });

            // Regions are named areas with an optional image URL. They link to spots through
            // TISP_SpotRegion.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Region", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(50)")
                        .HasMaxLength(50);

                    b.Property<string>("C_ImageUrl")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(50)")
                        .HasMaxLength(50);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TISP_Region");
                });

            // Maps the TISP_Report entity to a table named Report, not TISP_Report; Down drops it
            // under that name. Reports carry longtext data, a group name, a start and end window,
            // and a type.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Report", b =>
                {
                    b.Property<Guid>("G_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // The report data is longtext and optional, so its size is bounded only by
                    // MySQL's longtext limit.
                    b.Property<string>("C_Data")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("C_GroupName")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    // Here the store code is a Guid with no relationship, so it is not checked
                    // against any store table.
                    b.Property<Guid>("C_StoreCode")
                        .HasColumnType("char(36)");

                    // D_CreateTime, D_Start and D_End are all nullable, so a report may have an
                    // open-ended window.
                    b.Property<DateTime?>("D_CreateTime")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_End")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_Start")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("I_Type")
                        .HasColumnType("int");

                    b.HasKey("G_ID");

                    b.ToTable("Report");
                });

            // Routes share the region shape: a name, an optional image URL, a remark, a status and
            // required audit users. They link to spots through TISP_SpotRoute.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Route", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(50)")
                        .HasMaxLength(50);

                    b.Property<string>("C_ImageUrl")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(50)")
                        .HasMaxLength(50);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TISP_Route");
                });

            // Spots, keyed by a generated Guid named C_Code. Each has a required name, number,
            // status and store code, and optional GPS text, image, position, QR code and map
            // coordinates.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Spot", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_AreaCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(50)")
                        .HasMaxLength(50);

                    b.Property<string>("C_GPS")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_ImageUrl")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(50)")
                        .HasMaxLength(50);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    // The spot number is required, but no unique index exists on it, so two spots
                    // may share a number.
                    b.Property<string>("C_Number")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Position")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_QRCode")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<string>("C_StoreCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    // decimal(12,2) holds up to 10 digits before the point and 2 after, for
                    // example 1234567890.12. Both map coordinates are nullable.
                    b.Property<decimal?>("F_Map_X")
                        .HasColumnType("decimal(12,2)");

                    b.Property<decimal?>("F_Map_Y")
                        .HasColumnType("decimal(12,2)");

                    // I_Offset is a required int, so a spot always stores a number here.
                    b.Property<int>("I_Offset")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TISP_Spot");
                });

            // Assigns content items to spots, with a generated key and the unique pair index
            // below.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_SpotContent", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_ContentCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<Guid>("C_SpotCode")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    // Unique over (C_ContentCode, C_SpotCode): a content item can be attached to a
                    // given spot once, and a second insert of the same pair fails. C_ContentCode
                    // leads, so this index also serves the content foreign key and no separate
                    // index on it is listed.
                    b.HasIndex("C_ContentCode", "C_SpotCode")
                        .IsUnique();

                    b.ToTable("TISP_SpotContent");
                });

            // Links spots to regions with a generated Guid key and no uniqueness on the pair. Four
            // indexes back its four required relationships.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_SpotRegion", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_RegionCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<Guid>("C_SpotCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    // Index on the region Guid for the required region relationship.
                    b.HasIndex("C_RegionCode");

                    b.HasIndex("C_SpotCode");

                    b.ToTable("TISP_SpotRegion");
                });

            // Links spots to routes. Its structure is the same as the spot-region link, with a
            // route Guid in place of the region Guid.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_SpotRoute", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<Guid>("C_RouteCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_SpotCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    // Index on the route Guid for the required route relationship.
                    b.HasIndex("C_RouteCode");

                    b.HasIndex("C_SpotCode");

                    b.ToTable("TISP_SpotRoute");
                });

            // Assigns users to spots, with a generated key, a creator and the unique pair index
            // below.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_SpotUser", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<Guid>("C_SpotCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_UserCode")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    // C_SpotCode needs its own index because the unique index below begins with
                    // the user column.
                    b.HasIndex("C_SpotCode");

                    // Unique over (C_UserCode, C_SpotCode): a user is assigned to a given spot
                    // once. The user column leads, so the same index backs the user foreign key.
                    b.HasIndex("C_UserCode", "C_SpotCode")
                        .IsUnique();

                    b.ToTable("TISP_SpotUser");
                });

            // Areas inside a store. C_StoreCode is a Guid that targets TPNT_Store's Guid key C_ID,
            // and the relationship pass exposes this as the store's Areas collection.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_Area", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_ImageUrl")
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    // The short name is optional and capped at 16 characters.
                    b.Property<string>("C_SName")
                        .HasColumnType("varchar(16) CHARACTER SET utf8mb4")
                        .HasMaxLength(16);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<Guid>("C_StoreCode")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    // Index on the store Guid, backing the required Store relationship.
                    b.HasIndex("C_StoreCode");

                    b.ToTable("TPNT_Area");
                });

            // The store entity as modelled: a generated Guid key, a unique required store code, a
            // required license code, name and type, and nullable link columns for a license and a
            // store-org pair.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_Store", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Address")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_AreaCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Code")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_GPS")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    // The license code is required text here. The license relationship uses the
                    // separate LicenseC_ID column instead.
                    b.Property<string>("C_LicenseCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<string>("C_SName")
                        .HasColumnType("varchar(16) CHARACTER SET utf8mb4")
                        .HasMaxLength(16);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<Guid>("C_TypeCode")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    // I_Sort is non-nullable here, unlike the int? sort columns on the lookup
                    // tables.
                    b.Property<int>("I_Sort")
                        .HasColumnType("int");

                    // LicenseC_ID and the two StoreOrgC_ columns hold the foreign keys for the
                    // License and StoreOrg relationships. Each name joins the navigation name to
                    // the principal key name (License + C_ID, StoreOrg + C_StoreCode or
                    // C_OrgCode), the form EF Core gives to foreign keys it adds by convention.
                    b.Property<Guid?>("LicenseC_ID")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("StoreOrgC_OrgCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("StoreOrgC_StoreCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4");

                    b.HasKey("C_ID");

                    b.HasIndex("C_AreaCode");

                    // Unique on C_Code: two stores cannot share a code, and since the column is
                    // required, every store has one.
                    b.HasIndex("C_Code")
                        .IsUnique();

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.HasIndex("C_TypeCode");

                    b.HasIndex("LicenseC_ID");

                    // Composite index in the same column order as TPNT_StoreOrg's key, backing the
                    // StoreOrg relationship.
                    b.HasIndex("StoreOrgC_StoreCode", "StoreOrgC_OrgCode");

                    b.ToTable("TPNT_Store");
                });

            // The store-org link, keyed by a store code string and an org Guid. It is the
            // principal for both store rows and org rows through its Stores and Orgs collections.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_StoreOrg", b =>
                {
                    b.Property<string>("C_StoreCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_OrgCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    // The key column order matches the HasForeignKey order used by TPNT_Store and
                    // TSYS_Org. Swapping it would make those composite references point at the
                    // wrong columns.
                    b.HasKey("C_StoreCode", "C_OrgCode");

                    b.HasIndex("C_CreateBy");

                    b.ToTable("TPNT_StoreOrg");
                });

            // Store types: a generated Guid key, a required name and status, and an optional sort
            // order. They are referenced by TPNT_Store.C_TypeCode.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_Type", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.ToTable("TPNT_Type");
                });

            // Product logs with a generated Guid code, a required product and store code, optional
            // device and spot codes, and an int type. The creator navigation here is named
            // CreateBy rather than UsersCreateBy.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPRD_Log", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_AlarmMsg")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_DeviceCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_ProductCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<string>("C_SpotCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_StoreCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("I_Type")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_ProductCode");

                    b.ToTable("TPRD_Log");
                });

            // The SKU catalogue, keyed by the 100-character C_SKUCode string. Each SKU needs a
            // product type through C_TypeCode.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPRD_ProdSKU", b =>
                {
                    b.Property<string>("C_SKUCode")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Brand")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_IconPath")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_ImagePath")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    b.Property<string>("C_ProdArea")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<string>("C_Spec")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    // The required type Guid, indexed below and tied to TPRD_Type with Restrict.
                    b.Property<Guid>("C_TypeCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Unit")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Vender")
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    // I_AlarmDays and I_ValiDays are nullable, while I_MinStock is required.
                    b.Property<int?>("I_AlarmDays")
                        .HasColumnType("int");

                    b.Property<int>("I_MinStock")
                        .HasColumnType("int");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.Property<int?>("I_ValiDays")
                        .HasColumnType("int");

                    b.HasKey("C_SKUCode");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.HasIndex("C_TypeCode");

                    b.ToTable("TPRD_ProdSKU");
                });

            // Product instances. Each needs a device, an SKU, a QR code and a store code, and may
            // record production, validity and last-inspection dates.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPRD_Product", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_AlarmMsg")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<string>("C_AreaCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    // The device Guid is required. Combined with the device's required product
                    // Guid, it forms the two-way required link that Down has to break before
                    // dropping either table.
                    b.Property<Guid>("C_DeviceCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_ImageUrl")
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    // The QR code is required text of up to 255 characters, with no unique index.
                    b.Property<string>("C_QRCode")
                        .IsRequired()
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(1024) CHARACTER SET utf8mb4")
                        .HasMaxLength(1024);

                    b.Property<string>("C_SKUCode")
                        .IsRequired()
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_SpotCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_StoreCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastISP")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_ProdDate")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_ValiDate")
                        .HasColumnType("datetime(6)");

                    b.Property<decimal?>("F_Map_X")
                        .HasColumnType("decimal(12,2)");

                    b.Property<decimal?>("F_Map_Y")
                        .HasColumnType("decimal(12,2)");

                    b.Property<int?>("I_IsAlarm")
                        .HasColumnType("int");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    // I_Status is a required int, while I_IsAlarm and I_Sort may be NULL.
                    b.Property<int>("I_Status")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_DeviceCode");

                    b.HasIndex("C_LastUpdatedBy");

                    b.HasIndex("C_SKUCode");

                    b.ToTable("TPRD_Product");
                });

            // Product types with a generated Guid key, required name and status, and required int
            // flags and sort order.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPRD_Type", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("I_IfFPP")
                        .HasColumnType("int");

                    b.Property<int>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TPRD_Type");
                });

            // Security check records. C_SpotCode is a required Guid with no relationship or index,
            // so it is not checked against TISP_Spot.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSEC_Record", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    // C_SecurityContent is longtext here, while the item table below caps the
                    // same-named column at 500 characters.
                    b.Property<string>("C_SecurityContent")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<Guid>("C_SpotCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TSEC_Record");
                });

            // No index or relationship exists on C_SecurityRecordCode, so image rows are not
            // checked against TSEC_Record.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSEC_RecordImage", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_ImageURL")
                        .IsRequired()
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<Guid>("C_SecurityRecordCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.HasKey("C_ID");

                    b.ToTable("TSEC_RecordImage");
                });

            // Security record items with required audit users. C_RecordItemCode carries no
            // relationship in this model.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSEC_RecordItem", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_RecordItemCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_SecurityContent")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TSEC_RecordItem");
                });

            // Licenses, keyed by a generated Guid, with a unique required code, a required file
            // path, start and end dates, and member and spot quantities.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_License", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Code")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_FilePath")
                        .IsRequired()
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<Guid>("C_TypeCode")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    // D_StartDate and D_EndDate are both required. The model does not require the
                    // end to follow the start.
                    b.Property<DateTime>("D_EndDate")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_StartDate")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("I_MemberQty")
                        .HasColumnType("int");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.Property<int>("I_SpotQty")
                        .HasColumnType("int");

                    // UsersCreateByC_UserID is the column used by the UsersCreateBy relationship
                    // below. C_CreateBy is a separate required Guid that is not tied to TSYS_User
                    // in this model.
                    b.Property<Guid?>("UsersCreateByC_UserID")
                        .HasColumnType("char(36)");

                    b.HasKey("C_ID");

                    // Unique on C_Code: no two licenses share a code.
                    b.HasIndex("C_Code")
                        .IsUnique();

                    b.HasIndex("C_TypeCode");

                    b.HasIndex("UsersCreateByC_UserID");

                    b.ToTable("TSYS_License");
                });

            // License types with required int limits I_MaxFileSize, I_MaxMemberQty and
            // I_MaxSpotQty. Their units, and how they are enforced, are not part of this model.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_LicenseType", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("I_MaxFileSize")
                        .HasColumnType("int");

                    b.Property<int>("I_MaxMemberQty")
                        .HasColumnType("int");

                    b.Property<int>("I_MaxSpotQty")
                        .HasColumnType("int");

                    b.Property<int>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TSYS_LicenseType");
                });

            // Grant rows keyed by a license type Guid and a privilege code. The key begins with
            // the license type, so C_PrivilegeCode gets its own index below.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_LicenseTypePriv", b =>
                {
                    b.Property<Guid>("C_LicenseTypeCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_PrivilegeCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_LicenseTypeCode", "C_PrivilegeCode");

                    b.HasIndex("C_CreateBy");

                    // This index backs the privilege relationship, which the composite key cannot
                    // serve because the privilege code is its second column.
                    b.HasIndex("C_PrivilegeCode");

                    b.ToTable("TSYS_LicenseTypePriv");
                });

            // Messages addressed to a required recipient (C_UserID), with content, a type, a
            // license code and an optional related module and id.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Message", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Content")
                        .IsRequired()
                        .HasColumnType("varchar(1000) CHARACTER SET utf8mb4")
                        .HasMaxLength(1000);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_LicenseCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_RelatedID")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_RelatedModule")
                        .HasColumnType("varchar(200) CHARACTER SET utf8mb4")
                        .HasMaxLength(200);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<string>("C_Type")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_UserID")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    // Index on the recipient, backing the required UsersUserID relationship.
                    b.HasIndex("C_UserID");

                    b.ToTable("TSYS_Message");
                });

            // Organisations keyed by an int K_ID. ValueGeneratedOnAdd on an int key means MySQL
            // assigns it by auto-increment and EF Core reads it back after the insert.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Org", b =>
                {
                    b.Property<int>("K_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("C_Code")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_GIS")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Level")
                        .IsRequired()
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_LicenseCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Linker")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    // C_Lname uses a longtext column. The 2550 max length is kept in the model,
                    // but the column type itself does not enforce it.
                    b.Property<string>("C_Lname")
                        .HasColumnType("longtext CHARACTER SET utf8mb4")
                        .HasMaxLength(2550);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    // C_ParentCode is required but not tied to any key, so the parent and child
                    // structure is not enforced by the database.
                    b.Property<string>("C_ParentCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Phone")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_SName")
                        .HasColumnType("varchar(16) CHARACTER SET utf8mb4")
                        .HasMaxLength(16);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    // C_Type is a required Guid with no relationship, so it is not checked against
                    // any type table.
                    b.Property<Guid>("C_Type")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("I_Sort")
                        .HasColumnType("int");

                    // A nullable link to a TPNT_StoreOrg pair. It backs the StoreOrg navigation
                    // and the StoreOrg.Orgs collection.
                    b.Property<Guid?>("StoreOrgC_OrgCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("StoreOrgC_StoreCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4");

                    b.HasKey("K_ID");

                    // Composite index in the store-org key order, backing the optional StoreOrg
                    // relationship.
                    b.HasIndex("StoreOrgC_StoreCode", "StoreOrgC_OrgCode");

                    b.ToTable("TSYS_Org");
                });

            // A tree of organisational units with a Guid key, a parent Guid, a parent code list
            // and a layer number. There are no relationships or indexes beyond the key, so parent
            // references are not checked.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Organize", b =>
                {
                    b.Property<Guid>("G_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Address")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_GPS")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_ImageUrl")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Number")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_ParentCodeList")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_ParentName")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<Guid>("G_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("G_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("G_ParentCode")
                        .HasColumnType("char(36)");

                    b.Property<int>("I_Layer")
                        .HasColumnType("int");

                    b.Property<int>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("G_ID");

                    b.ToTable("TSYS_Organize");
                });

            // Posts with a generated Guid key, a required 20-character code, name and status, and
            // G_ audit columns. No relationships are declared.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Post", b =>
                {
                    b.Property<Guid>("G_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Code")
                        .IsRequired()
                        .HasColumnType("varchar(20) CHARACTER SET utf8mb4")
                        .HasMaxLength(20);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<Guid>("G_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("G_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<int>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("G_ID");

                    b.ToTable("TSYS_Post");
                });

            // Privileges keyed by a 50-character code. C_ParentCode may point at another
            // privilege, forming a tree through the self-relationship defined in the relationship
            // pass.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Priv", b =>
                {
                    b.Property<string>("C_Code")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_ImageUrl")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Module")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_PageUrl")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_ParentCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<string>("C_Type")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    // Index on the parent code, backing the self-relationship.
                    b.HasIndex("C_ParentCode");

                    b.ToTable("TSYS_Priv");
                });

            // Roles with a generated Guid key, a required license code, name and status, and the
            // usual audit Guids.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Role", b =>
                {
                    b.Property<Guid>("C_Code")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Description")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_LicenseCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_Code");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TSYS_Role");
                });

            // Role grants keyed by a role Guid and a privilege code, plus a required int type.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_RolePriv", b =>
                {
                    b.Property<Guid>("C_RoleCode")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_PrivilegeCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("I_Type")
                        .HasColumnType("int");

                    b.HasKey("C_RoleCode", "C_PrivilegeCode");

                    b.HasIndex("C_CreateBy");

                    // The privilege code needs this index because the key begins with the role
                    // Guid.
                    b.HasIndex("C_PrivilegeCode");

                    b.ToTable("TSYS_RolePriv");
                });

            // Users, keyed by a generated Guid C_UserID. Nearly every other entity points here
            // through its audit columns.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_User", b =>
                {
                    b.Property<Guid>("C_UserID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Address")
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4")
                        .HasMaxLength(255);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Email")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_IDNum")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_ImagePath")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_LicenseCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Mobile")
                        .HasColumnType("varchar(20) CHARACTER SET utf8mb4")
                        .HasMaxLength(20);

                    b.Property<string>("C_Name")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_OrgCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_Password")
                        .IsRequired()
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Phone")
                        .HasColumnType("varchar(20) CHARACTER SET utf8mb4")
                        .HasMaxLength(20);

                    b.Property<string>("C_Post")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_ProgramID")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    b.Property<string>("C_Remark")
                        .HasColumnType("varchar(500) CHARACTER SET utf8mb4")
                        .HasMaxLength(500);

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<string>("C_UserName")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("C_WechatID")
                        .HasColumnType("varchar(100) CHARACTER SET utf8mb4")
                        .HasMaxLength(100);

                    // D_BirthDay is non-nullable, so every user row needs a birth date value.
                    b.Property<DateTime>("D_BirthDay")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("I_Render")
                        .HasColumnType("int");

                    b.Property<int>("I_Sort")
                        .HasColumnType("int");

                    b.HasKey("C_UserID");

                    b.HasIndex("C_CreateBy");

                    // Unique on C_IDNum. The column is nullable, and MySQL unique indexes accept
                    // any number of NULLs, so only non-NULL values must differ.
                    b.HasIndex("C_IDNum")
                        .IsUnique();

                    b.HasIndex("C_LastUpdatedBy");

                    // Same rule for C_Mobile: two users cannot share a mobile number, but any
                    // number of users may have none.
                    b.HasIndex("C_Mobile")
                        .IsUnique();

                    b.ToTable("TSYS_User");
                });

            // User and post assignments with Guid columns and no relationships or indexes, so
            // neither the user nor the post is checked.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_UserPost", b =>
                {
                    b.Property<Guid>("G_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<Guid>("G_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("G_PostCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("G_UserCode")
                        .HasColumnType("char(36)");

                    b.HasKey("G_ID");

                    b.ToTable("TSYS_UserPost");
                });

            // User and role assignments keyed by user and role Guids. An extra index on C_RoleCode
            // serves the role relationship, since the key begins with the user.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_UserRole", b =>
                {
                    b.Property<Guid>("C_UserCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_RoleCode")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_UserCode", "C_RoleCode");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_RoleCode");

                    b.ToTable("TSYS_UserRole");
                });

            // App version rows: a required app code and status, and an optional version code,
            // download URL and update notes.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Version", b =>
                {
                    b.Property<Guid>("C_ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("C_AppCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<Guid>("C_CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_DownloadURL")
                        .HasColumnType("varchar(1000) CHARACTER SET utf8mb4")
                        .HasMaxLength(1000);

                    b.Property<Guid?>("C_LastUpdatedBy")
                        .HasColumnType("char(36)");

                    b.Property<string>("C_Status")
                        .IsRequired()
                        .HasColumnType("varchar(1) CHARACTER SET utf8mb4")
                        .HasMaxLength(1);

                    b.Property<string>("C_UpdateContent")
                        .HasColumnType("varchar(1000) CHARACTER SET utf8mb4")
                        .HasMaxLength(1000);

                    b.Property<string>("C_VersionCode")
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<DateTime>("D_CreateOn")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("D_LastUpdatedOn")
                        .HasColumnType("datetime(6)");

                    b.HasKey("C_ID");

                    b.HasIndex("C_CreateBy");

                    b.HasIndex("C_LastUpdatedBy");

                    b.ToTable("TSYS_Version");
                });

            // Trigger rows keyed by the string jobId, with a nullable TasksQzId that links each
            // row to a task.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TaskInfoDto", b =>
                {
                    // The size of the jobId key comes only from its varchar(255) column type. The
                    // other text columns of this entity are longtext.
                    b.Property<string>("jobId")
                        .HasColumnType("varchar(255) CHARACTER SET utf8mb4");

                    b.Property<Guid?>("TasksQzId")
                        .HasColumnType("char(36)");

                    b.Property<string>("jobGroup")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("jobName")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("triggerGroup")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("triggerId")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("triggerName")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("triggerStatus")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.HasKey("jobId");

                    b.HasIndex("TasksQzId");

                    b.ToTable("TaskInfoDto");
                });

            // Scheduled task definitions keyed by a generated Guid: assembly and class names, cron
            // text, an interval, run counters, flags and job parameters.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TasksQz", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("AssemblyName")
                        .HasColumnType("varchar(200) CHARACTER SET utf8mb4")
                        .HasMaxLength(200);

                    // BeginTime is DateTime? in the model but marked required, so the column is
                    // NOT NULL. EndTime below is configured the same way.
                    b.Property<DateTime?>("BeginTime")
                        .IsRequired()
                        .HasColumnType("datetime(6)");

                    b.Property<string>("C_LicenseCode")
                        .IsRequired()
                        .HasColumnType("varchar(50) CHARACTER SET utf8mb4")
                        .HasMaxLength(50);

                    b.Property<string>("ClassName")
                        .HasColumnType("varchar(200) CHARACTER SET utf8mb4")
                        .HasMaxLength(200);

                    b.Property<Guid>("CreateBy")
                        .HasColumnType("char(36)");

                    b.Property<DateTime>("CreateTime")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("Cron")
                        .HasColumnType("varchar(200) CHARACTER SET utf8mb4")
                        .HasMaxLength(200);

                    b.Property<int>("CycleRunTimes")
                        .HasColumnType("int");

                    b.Property<DateTime?>("EndTime")
                        .IsRequired()
                        .HasColumnType("datetime(6)");

                    b.Property<int>("IntervalSecond")
                        .HasColumnType("int");

                    // IsDeleted is bool?, a nullable tinyint(1), while IsStart is a required bool.
                    b.Property<bool?>("IsDeleted")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsStart")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("JobGroup")
                        .HasColumnType("varchar(200) CHARACTER SET utf8mb4")
                        .HasMaxLength(200);

                    b.Property<string>("JobParams")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(200) CHARACTER SET utf8mb4")
                        .HasMaxLength(200);

                    b.Property<string>("Remark")
                        .HasColumnType("varchar(1000) CHARACTER SET utf8mb4")
                        .HasMaxLength(1000);

                    b.Property<int>("RunTimes")
                        .HasColumnType("int");

                    b.Property<int>("TriggerType")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.ToTable("TasksQz");
                });

            // Second pass: relationships. HasOne names the principal entity and the navigation on
            // this one; WithMany() with no argument means the principal has no collection back;
            // HasForeignKey names the column. OnDelete(Restrict) replaces EF Core's default
            // cascade for required relationships, so deleting a city that areas still reference
            // fails instead of removing those areas.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_Area", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TBDM_City", "CityCityCode")
                        .WithMany()
                        .HasForeignKey("C_CityCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    // Registers CityCityCode as a navigation property of the area entity, so EF
                    // Core can load the city through it.
                    b.Navigation("CityCityCode");
                });

            // Cities require a province, with the same Restrict rule: a province with cities
            // cannot be deleted.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_City", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TBDM_Prov", "ProvProvCode")
                        .WithMany()
                        .HasForeignKey("C_ProvCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("ProvProvCode");
                });

            // The audit pattern repeated for many entities below: a required creator with Restrict
            // and an optional last updater. The optional one has no OnDelete call, so it keeps EF
            // Core's default for optional relationships, ClientSetNull. Tracked dependents get
            // their foreign key set to null in memory, and the database constraint itself does not
            // cascade.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_CodeDetail", b =>
                {
                    // Both relationships target TSYS_User through different foreign keys. EF Core
                    // keeps them apart by their navigation names.
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TBDM_CodeMain", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TDEV_DevAlertConfig", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TDEV_DevDataConfig", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Devices need a creator and a product, and may have a last updater.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TDEV_Device", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    // One half of the two-way device and product link; the other half is on
                    // TPRD_Product. Both halves are required with Restrict, so deleting either row
                    // fails while the other still points at it.
                    b.HasOne("Zentato.Inspection.Model.Entities.TPRD_Product", "ProductCode")
                        .WithMany()
                        .HasForeignKey("C_ProductCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("ProductCode");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Content", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // The same audit pattern, applied through the G_ columns instead of the C_ ones.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_ContentGroup", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("G_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("G_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Both sides of the content and group link are required. A content item or group that
            // still has link rows cannot be deleted.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_ContentGroupItem", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Content", "ContentCode")
                        .WithMany()
                        .HasForeignKey("G_ContentCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_ContentGroup", "ContentGroupCode")
                        .WithMany()
                        .HasForeignKey("G_ContentGroupCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("ContentCode");

                    b.Navigation("ContentGroupCode");
                });

            // Records require a spot and both audit users. The last updater here is required with
            // Restrict, unlike the optional one on the lookup tables.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Record", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Spot", "SpotCode")
                        .WithMany()
                        .HasForeignKey("C_SpotCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("SpotCode");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Images require their record item, which cannot be deleted while images point at it.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_RecordImage", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_RecordItem", "RecordItemCode")
                        .WithMany()
                        .HasForeignKey("C_RecordItemCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("RecordItemCode");
                });

            // Record items have four required relationships: content, record, creator and last
            // updater.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_RecordItem", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Content", "ContentCode")
                        .WithMany()
                        .HasForeignKey("C_ContentCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Record", "RecordCode")
                        .WithMany()
                        .HasForeignKey("C_RecordCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("ContentCode");

                    b.Navigation("RecordCode");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Regions require both a creator and a last updater, each with Restrict.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Region", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Routes follow the region rule: both audit users are required.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Route", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Spots also require both audit users.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_Spot", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Only the content and creator relationships are declared for spot-content rows.
            // C_SpotCode has none, so its value is not checked against TISP_Spot.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_SpotContent", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Content", "ContentCode")
                        .WithMany()
                        .HasForeignKey("C_ContentCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("ContentCode");

                    b.Navigation("UsersCreateBy");
                });

            // Spot and region links require a region, a spot and both audit users.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_SpotRegion", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Region", "RegionCode")
                        .WithMany()
                        .HasForeignKey("C_RegionCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Spot", "SpotCode")
                        .WithMany()
                        .HasForeignKey("C_SpotCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("RegionCode");

                    b.Navigation("SpotCode");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Spot and route links require a route, a spot and both audit users.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_SpotRoute", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Route", "RouteCode")
                        .WithMany()
                        .HasForeignKey("C_RouteCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Spot", "SpotCode")
                        .WithMany()
                        .HasForeignKey("C_SpotCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("RouteCode");

                    b.Navigation("SpotCode");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Two relationships lead to TSYS_User: UsersCreateBy through C_CreateBy, and UserCode
            // through C_UserCode for the assigned user. Both are required, so deleting either user
            // is blocked.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TISP_SpotUser", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TISP_Spot", "SpotCode")
                        .WithMany()
                        .HasForeignKey("C_SpotCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UserCode")
                        .WithMany()
                        .HasForeignKey("C_UserCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("SpotCode");

                    b.Navigation("UserCode");

                    b.Navigation("UsersCreateBy");
                });

            // Areas require a store, a creator and optionally a last updater.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_Area", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    // WithMany("Areas") declares the collection on TPNT_Store. Because no
                    // principal key is named, the foreign key targets the store's primary key
                    // C_ID.
                    b.HasOne("Zentato.Inspection.Model.Entities.TPNT_Store", "Store")
                        .WithMany("Areas")
                        .HasForeignKey("C_StoreCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("Store");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Store relationships: an optional area, license and store-org link, a required
            // creator and type, and an optional last updater.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_Store", b =>
                {
                    // The area link is an optional string foreign key to TBDM_Area.C_Code. With no
                    // OnDelete given, it takes the optional default.
                    b.HasOne("Zentato.Inspection.Model.Entities.TBDM_Area", "AreaAreaCode")
                        .WithMany()
                        .HasForeignKey("C_AreaCode");

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.HasOne("Zentato.Inspection.Model.Entities.TPNT_Type", "TypeTypeCode")
                        .WithMany()
                        .HasForeignKey("C_TypeCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    // WithMany("Stores") declares TSYS_License.Stores, which the final pass
                    // registers again as a navigation.
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_License", "License")
                        .WithMany("Stores")
                        .HasForeignKey("LicenseC_ID");

                    // A two-column foreign key in the same order as TPNT_StoreOrg's key. Both
                    // columns are nullable, which makes the link optional.
                    b.HasOne("Zentato.Inspection.Model.Entities.TPNT_StoreOrg", "StoreOrg")
                        .WithMany("Stores")
                        .HasForeignKey("StoreOrgC_StoreCode", "StoreOrgC_OrgCode");

                    b.Navigation("AreaAreaCode");

                    b.Navigation("License");

                    b.Navigation("StoreOrg");

                    b.Navigation("TypeTypeCode");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Store-org rows require a creator.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_StoreOrg", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("UsersCreateBy");
                });

            // Product logs require a creator, whose navigation is named CreateBy, and a product.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPRD_Log", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "CreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TPRD_Product", "ProductCode")
                        .WithMany()
                        .HasForeignKey("C_ProductCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("CreateBy");

                    b.Navigation("ProductCode");
                });

            // SKUs require a creator and a product type.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPRD_ProdSKU", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.HasOne("Zentato.Inspection.Model.Entities.TPRD_Type", "TypeCode")
                        .WithMany()
                        .HasForeignKey("C_TypeCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("TypeCode");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Products require a creator, a device and an SKU; the last updater is optional.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPRD_Product", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TDEV_Device", "DeviceCode")
                        .WithMany()
                        .HasForeignKey("C_DeviceCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.HasOne("Zentato.Inspection.Model.Entities.TPRD_ProdSKU", "SKUCode")
                        .WithMany()
                        .HasForeignKey("C_SKUCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("DeviceCode");

                    b.Navigation("SKUCode");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Product types: the optional updater navigation is named LastUpdatedBy here rather
            // than UsersLastUpdatedBy.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPRD_Type", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "LastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("LastUpdatedBy");

                    b.Navigation("UsersCreateBy");
                });

            // Security records require both audit users.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSEC_Record", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Security record items require both audit users; no link to the record table is
            // declared.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSEC_RecordItem", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Licenses require a license type. The creator relationship uses
            // UsersCreateByC_UserID, which is nullable, so it is optional.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_License", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_LicenseType", "LicenseTypeTypeCode")
                        .WithMany()
                        .HasForeignKey("C_TypeCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("UsersCreateByC_UserID");

                    b.Navigation("LicenseTypeTypeCode");

                    b.Navigation("UsersCreateBy");
                });

            // License types require a creator; the updater is optional.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_LicenseType", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Grants require a creator, a license type and a privilege.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_LicenseTypePriv", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_LicenseType", "LicenseTypeCode")
                        .WithMany()
                        .HasForeignKey("C_LicenseTypeCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_Priv", "PrivPrivilegeCode")
                        .WithMany()
                        .HasForeignKey("C_PrivilegeCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("LicenseTypeCode");

                    b.Navigation("PrivPrivilegeCode");

                    b.Navigation("UsersCreateBy");
                });

            // Messages require a creator and a recipient (UsersUserID through C_UserID); the
            // updater is optional.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Message", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersUserID")
                        .WithMany()
                        .HasForeignKey("C_UserID")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");

                    b.Navigation("UsersUserID");
                });

            // Orgs may belong to a store-org pair. WithMany("Orgs") declares the collection on
            // TPNT_StoreOrg.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Org", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TPNT_StoreOrg", "StoreOrg")
                        .WithMany("Orgs")
                        .HasForeignKey("StoreOrgC_StoreCode", "StoreOrgC_OrgCode");

                    b.Navigation("StoreOrg");
                });

            // A self-reference: C_ParentCode points at another privilege's C_Code. The
            // relationship is optional, so root privileges leave it NULL.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Priv", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_Priv", "PrivPrivilegeCode")
                        .WithMany()
                        .HasForeignKey("C_ParentCode");

                    b.Navigation("PrivPrivilegeCode");
                });

            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Role", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Role grants require a creator, a privilege and a role.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_RolePriv", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_Priv", "PrivilegeCode")
                        .WithMany()
                        .HasForeignKey("C_PrivilegeCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_Role", "Roles")
                        .WithMany()
                        .HasForeignKey("C_RoleCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("PrivilegeCode");

                    b.Navigation("Roles");

                    b.Navigation("UsersCreateBy");
                });

            // Users reference users. A row's creator must match some C_UserID, which for the first
            // user row can only be its own, and Restrict blocks deleting a user who created
            // others.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_User", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            // Role assignments require a creator, a role and a user.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_UserRole", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_Role", "Roles")
                        .WithMany()
                        .HasForeignKey("C_RoleCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "Users")
                        .WithMany()
                        .HasForeignKey("C_UserCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("Roles");

                    b.Navigation("Users");

                    b.Navigation("UsersCreateBy");
                });

            // Version rows require a creator; the updater is optional.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_Version", b =>
                {
                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersCreateBy")
                        .WithMany()
                        .HasForeignKey("C_CreateBy")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Zentato.Inspection.Model.Entities.TSYS_User", "UsersLastUpdatedBy")
                        .WithMany()
                        .HasForeignKey("C_LastUpdatedBy");

                    b.Navigation("UsersCreateBy");

                    b.Navigation("UsersLastUpdatedBy");
                });

            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TaskInfoDto", b =>
                {
                    // Passing null as the navigation means TaskInfoDto has no property pointing
                    // back to its task. The relationship is visible only as TasksQz.Triggers, and
                    // TasksQzId is optional.
                    b.HasOne("Zentato.Inspection.Model.Entities.TasksQz", null)
                        .WithMany("Triggers")
                        .HasForeignKey("TasksQzId");
                });

            // Final pass: collection navigations on principal entities, each one declared by a
            // WithMany call above.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_Store", b =>
                {
                    b.Navigation("Areas");
                });

            // TPNT_StoreOrg exposes two collections, Orgs from TSYS_Org and Stores from
            // TPNT_Store.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TPNT_StoreOrg", b =>
                {
                    b.Navigation("Orgs");

                    b.Navigation("Stores");
                });

            // The license's Stores collection matches the optional LicenseC_ID link on stores.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TSYS_License", b =>
                {
                    b.Navigation("Stores");
                });

            // Triggers is the only navigation of this relationship, since the trigger side passed
            // null.
            modelBuilder.Entity("Zentato.Inspection.Model.Entities.TasksQz", b =>
                {
                    b.Navigation("Triggers");
                });
#pragma warning restore 612, 618
        }
    }
}
