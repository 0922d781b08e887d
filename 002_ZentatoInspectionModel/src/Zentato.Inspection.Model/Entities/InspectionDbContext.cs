/*
 * Defines the Entity Framework Core context for the inspection database, with one DbSet per mapped
 * class and model rules applied while the model is built. OnModelCreating first walks every
 * registered entity type and drops from the mapping each public instance property whose type is
 * not a plain column type, so only scalar values become columns. It then sets primary keys in
 * code, maps one entity to a differently named table and marks one view as keyless. Repositories
 * receive an instance of this context in their constructors and reach its sets through GetDbSet.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 巡检系统数据库上下文（MySQL）
    /// </summary>
    public class InspectionDbContext : DbContext
    {
        /// <summary>
        /// The options carry the provider and connection settings; the constructor only passes them
        /// on to DbContext.
        /// </summary>
        public InspectionDbContext(DbContextOptions<InspectionDbContext> options) : base(options)
        {
        }

        /// <summary>
        /// Each DbSet adds its class to the model, so the property filter and key setup in
        /// OnModelCreating apply to it. By EF Core convention, unless a class maps itself
        /// otherwise, the table name comes from the property name.
        /// </summary>
        public DbSet<TBDM_Area> TBDM_Area { get; set; }
        public DbSet<TBDM_City> TBDM_City { get; set; }
        public DbSet<TBDM_CodeDetail> TBDM_CodeDetail { get; set; }
        public DbSet<TBDM_CodeMain> TBDM_CodeMain { get; set; }
        public DbSet<TBDM_Prov> TBDM_Prov { get; set; }
        public DbSet<TDEV_Box> TDEV_Box { get; set; }
        public DbSet<TDEV_BoxDevSpot> TDEV_BoxDevSpot { get; set; }
        public DbSet<TDEV_BoxTemplate> TDEV_BoxTemplate { get; set; }
        public DbSet<TDEV_Cmd> TDEV_Cmd { get; set; }
        public DbSet<TDEV_CmdInstruction> TDEV_CmdInstruction { get; set; }
        public DbSet<TDEV_DevAlert> TDEV_DevAlert { get; set; }
        public DbSet<TDEV_DevAlertConfig> TDEV_DevAlertConfig { get; set; }
        public DbSet<TDEV_DevBox> TDEV_DevBox { get; set; }
        public DbSet<TDEV_DevBoxMigrate> TDEV_DevBoxMigrate { get; set; }
        public DbSet<TDEV_DevData> TDEV_DevData { get; set; }
        public DbSet<TDEV_DevDataConfig> TDEV_DevDataConfig { get; set; }
        public DbSet<TDEV_DevOpeAccount> TDEV_DevOpeAccount { get; set; }
        public DbSet<TDEV_DevOpeAccountConfig> TDEV_DevOpeAccountConfig { get; set; }
        public DbSet<TDEV_DevSpot> TDEV_DevSpot { get; set; }
        public DbSet<TDEV_DevStore> TDEV_DevStore { get; set; }
        public DbSet<TDEV_DevStoreDoc> TDEV_DevStoreDoc { get; set; }
        public DbSet<TDEV_DevStoreLog> TDEV_DevStoreLog { get; set; }
        public DbSet<TDEV_DevStoreMigrate> TDEV_DevStoreMigrate { get; set; }
        public DbSet<TDEV_Device> TDEV_Device { get; set; }
        public DbSet<TDEV_DeviceArchives> TDEV_DeviceArchives { get; set; }
        public DbSet<TDEV_DevicePart> TDEV_DevicePart { get; set; }
        public DbSet<TDEV_DevicePartItem> TDEV_DevicePartItem { get; set; }
        public DbSet<TDEV_DeviceTempArchives> TDEV_DeviceTempArchives { get; set; }
        public DbSet<TDEV_DeviceTempOpsContent> TDEV_DeviceTempOpsContent { get; set; }
        public DbSet<TDEV_DeviceTemplate> TDEV_DeviceTemplate { get; set; }
        public DbSet<TDEV_Hand> TDEV_Hand { get; set; }
        public DbSet<TDEV_Instruction> TDEV_Instruction { get; set; }
        public DbSet<TDEV_MaintenanceKnowledge> TDEV_MaintenanceKnowledge { get; set; }
        public DbSet<TDEV_MaintenancePlan> TDEV_MaintenancePlan { get; set; }
        public DbSet<TDEV_MaintenancePlanContent> TDEV_MaintenancePlanContent { get; set; }
        public DbSet<TDEV_MaintenanceTemplate> TDEV_MaintenanceTemplate { get; set; }
        public DbSet<TDEV_WebScada> TDEV_WebScada { get; set; }
        public DbSet<TDEV_WebScadaDevSpot> TDEV_WebScadaDevSpot { get; set; }
        public DbSet<TISP_Content> TISP_Content { get; set; }
        public DbSet<TISP_ContentGroup> TISP_ContentGroup { get; set; }
        public DbSet<TISP_ContentGroupItem> TISP_ContentGroupItem { get; set; }
        public DbSet<TISP_Record> TISP_Record { get; set; }
        public DbSet<TISP_RecordAlarm> TISP_RecordAlarm { get; set; }
        public DbSet<TISP_RecordImage> TISP_RecordImage { get; set; }
        public DbSet<TISP_RecordItem> TISP_RecordItem { get; set; }
        public DbSet<TISP_Region> TISP_Region { get; set; }
        public DbSet<TISP_Report> TISP_Report { get; set; }
        public DbSet<TISP_Route> TISP_Route { get; set; }
        public DbSet<TISP_SecurityImage> TISP_SecurityImage { get; set; }
        public DbSet<TISP_SecurityItem> TISP_SecurityItem { get; set; }
        public DbSet<TISP_Spot> TISP_Spot { get; set; }
        public DbSet<TISP_SpotContent> TISP_SpotContent { get; set; }
        public DbSet<TISP_SpotRegion> TISP_SpotRegion { get; set; }
        public DbSet<TISP_SpotRoute> TISP_SpotRoute { get; set; }
        public DbSet<TISP_SpotUser> TISP_SpotUser { get; set; }
        public DbSet<TLGS_LargeScreen> TLGS_LargeScreen { get; set; }
        public DbSet<TLGS_LargeScreenControl> TLGS_LargeScreenControl { get; set; }
        public DbSet<TLGS_LargeScreenEvent> TLGS_LargeScreenEvent { get; set; }
        public DbSet<TLGS_LargeScreenTemplate> TLGS_LargeScreenTemplate { get; set; }
        public DbSet<TMTN_AlarmHandleRecord> TMTN_AlarmHandleRecord { get; set; }
        public DbSet<TMTN_AlarmHandleRecordApp> TMTN_AlarmHandleRecordApp { get; set; }
        public DbSet<TMTN_AlarmOrder> TMTN_AlarmOrder { get; set; }
        public DbSet<TMTN_AlarmShadowRecord> TMTN_AlarmShadowRecord { get; set; }
        public DbSet<TMTN_DevOperateRecord> TMTN_DevOperateRecord { get; set; }
        public DbSet<TMTN_DevOperateRecordApp> TMTN_DevOperateRecordApp { get; set; }
        public DbSet<TMTN_DevOps> TMTN_DevOps { get; set; }
        public DbSet<TMTN_DevOpsContent> TMTN_DevOpsContent { get; set; }
        public DbSet<TMTN_DevOpsRecord> TMTN_DevOpsRecord { get; set; }
        public DbSet<TMTN_DevOpsRecordApp> TMTN_DevOpsRecordApp { get; set; }
        public DbSet<TMTN_PushMsgResult> TMTN_PushMsgResult { get; set; }
        public DbSet<TMTN_PushMsgTo> TMTN_PushMsgTo { get; set; }
        public DbSet<TMTN_RepairOrder> TMTN_RepairOrder { get; set; }
        public DbSet<TMTN_RepairOrderItem> TMTN_RepairOrderItem { get; set; }
        public DbSet<TMTN_RepairOrderItemApp> TMTN_RepairOrderItemApp { get; set; }
        public DbSet<TMTN_SpotDevOpsContent> TMTN_SpotDevOpsContent { get; set; }
        public DbSet<TPNT_Area> TPNT_Area { get; set; }
        public DbSet<TPNT_Store> TPNT_Store { get; set; }
        public DbSet<TPNT_StoreOrg> TPNT_StoreOrg { get; set; }
        public DbSet<TPNT_Type> TPNT_Type { get; set; }
        public DbSet<TPRD_Log> TPRD_Log { get; set; }
        public DbSet<TPRD_ProdSKU> TPRD_ProdSKU { get; set; }
        public DbSet<TPRD_Product> TPRD_Product { get; set; }
        public DbSet<TPRD_Type> TPRD_Type { get; set; }
        public DbSet<TSEC_Record> TSEC_Record { get; set; }
        public DbSet<TSYS_License> TSYS_License { get; set; }
        public DbSet<TSYS_LicenseLargeScreenTemplate> TSYS_LicenseLargeScreenTemplate { get; set; }
        public DbSet<TSYS_LicenseType> TSYS_LicenseType { get; set; }
        public DbSet<TSYS_LicenseTypePriv> TSYS_LicenseTypePriv { get; set; }
        public DbSet<TSYS_Login> TSYS_Login { get; set; }
        public DbSet<TSYS_Message> TSYS_Message { get; set; }
        public DbSet<TSYS_MessageFile> TSYS_MessageFile { get; set; }
        public DbSet<TSYS_Org> TSYS_Org { get; set; }
        public DbSet<TSYS_Post> TSYS_Post { get; set; }
        public DbSet<TSYS_Priv> TSYS_Priv { get; set; }
        public DbSet<TSYS_Role> TSYS_Role { get; set; }
        public DbSet<TSYS_RoleHand> TSYS_RoleHand { get; set; }
        public DbSet<TSYS_RolePriv> TSYS_RolePriv { get; set; }
        public DbSet<TSYS_User> TSYS_User { get; set; }
        public DbSet<TSYS_UserPost> TSYS_UserPost { get; set; }
        public DbSet<TSYS_UserRole> TSYS_UserRole { get; set; }
        public DbSet<TSYS_Version> TSYS_Version { get; set; }
        public DbSet<TVMC_Camera> TVMC_Camera { get; set; }
        public DbSet<TVMC_CameraMigrate> TVMC_CameraMigrate { get; set; }
        public DbSet<TVMC_CameraTemplate> TVMC_CameraTemplate { get; set; }
        public DbSet<TVMC_DevCamera> TVMC_DevCamera { get; set; }
        public DbSet<TaicAibox> TaicAibox { get; set; }
        public DbSet<TaicAiboxMigrate> TaicAiboxMigrate { get; set; }
        public DbSet<TaicAiboxTemplate> TaicAiboxTemplate { get; set; }
        /// <summary>
        /// Here the property name differs from the class name, so by the same convention the
        /// default table name is TaicDevAiboxes, not TaicDevAibox.
        /// </summary>
        public DbSet<TaicDevAibox> TaicDevAiboxes { get; set; }
        public DbSet<TaskInfoDto> TaskInfoDto { get; set; }
        public DbSet<TasksQz> TasksQz { get; set; }
        /// <summary>
        /// Mapped below as a keyless view, so rows of this set can be queried but are never
        /// tracked, inserted or updated.
        /// </summary>
        public DbSet<V_PRD_Product_Info> V_PRD_Product_Info { get; set; }

        /// <summary>
        /// Gives generic access to any set of the model, which lets one repository base class serve
        /// every entity type; a type that is not in the model makes the returned set fail when it
        /// is used.
        /// </summary>
        public DbSet<T> GetDbSet<T>() where T : class
        {
            return Set<T>();
        }

        /// <summary>
        /// EF builds the model once and caches it, so these rules hold for every context instance,
        /// not per call.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // 表之间以编码关联，查询用 Join，不用导航属性
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().ToList())
            {
                // GetEntityTypes is copied with ToList above so that Ignore calls, which change
                // the model, do not alter the sequence being looped over; only public instance
                // properties are checked.
                foreach (var property in entityType.ClrType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Nullable wrappers are removed before the check, so int? is judged as int and
                    // DateTime? as DateTime, and both stay mapped.
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // These stay columns: primitives such as int, long, bool and double, plus
                    // enums, string, Guid, decimal, DateTime, DateTimeOffset, TimeSpan and byte[].
                    // Anything else is dropped, for example a List<TISP_RecordItem> or a reference
                    // to another entity class, which keeps navigation properties out of the model.
                    if (!(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid) || type == typeof(decimal)
                        || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(byte[])))
                    {
                        // An ignored property is neither a column nor a relationship, so related
                        // rows must be matched by code columns in a join; a type outside the list
                        // above, such as DateOnly, would also be dropped here.
                        modelBuilder.Entity(entityType.ClrType).Ignore(property.Name);
                    }
                }
            }

            // 模型快照中的主键（类中未标注 [Key]）
            modelBuilder.Entity<TBDM_Area>().HasKey(e => e.C_Code);
            // These are single-column keys, mostly C_Code and for some tables C_ID or K_ID;
            // FindAsync and GetByIdAsync in the repositories look rows up by these columns.
            modelBuilder.Entity<TBDM_City>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TBDM_CodeDetail>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TBDM_CodeMain>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TBDM_Prov>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TDEV_DevAlert>().HasKey(e => e.C_ID);
            modelBuilder.Entity<TDEV_DevAlertConfig>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TDEV_DevDataConfig>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TDEV_Device>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TPNT_Area>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TPNT_Store>().HasKey(e => e.C_ID);
            // For a composite key, the column order (store code, then org code) is the order in
            // which key values must be passed to Find on this set.
            modelBuilder.Entity<TPNT_StoreOrg>().HasKey(e => new { e.C_StoreCode, e.C_OrgCode });
            modelBuilder.Entity<TPNT_Type>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TPRD_Log>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TPRD_ProdSKU>().HasKey(e => e.C_SKUCode);
            modelBuilder.Entity<TPRD_Product>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TPRD_Type>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TSYS_LicenseType>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TSYS_LicenseTypePriv>().HasKey(e => new { e.C_LicenseTypeCode, e.C_PrivilegeCode });
            modelBuilder.Entity<TSYS_Org>().HasKey(e => e.K_ID);
            modelBuilder.Entity<TSYS_Priv>().HasKey(e => e.C_Code);
            modelBuilder.Entity<TSYS_Role>().HasKey(e => e.C_Code);
            // Role–privilege and user–role links are keyed by both codes, so two tracked rows with
            // the same pair conflict in the context.
            modelBuilder.Entity<TSYS_RolePriv>().HasKey(e => new { e.C_RoleCode, e.C_PrivilegeCode });
            modelBuilder.Entity<TSYS_UserRole>().HasKey(e => new { e.C_UserCode, e.C_RoleCode });
            modelBuilder.Entity<TSYS_Version>().HasKey(e => e.C_ID);
            modelBuilder.Entity<TaskInfoDto>().HasKey(e => e.jobId);
            // Maps the entity to the table named Report instead of the default TISP_Report taken
            // from the DbSet property.
            modelBuilder.Entity<TISP_Report>().ToTable("Report");

            // 无主键的关系表：以两列编码为主键
            modelBuilder.Entity<TSYS_LicenseLargeScreenTemplate>().HasKey(e => new { e.C_LicenseCode, e.C_LargeScreenTemplateCode });
            // Same two-code key pattern: a role can hold each C_HandCode only once.
            modelBuilder.Entity<TSYS_RoleHand>().HasKey(e => new { e.C_RoleCode, e.C_HandCode });
            // HasNoKey makes the type query-only, and ToView tells EF the name is a view, so
            // migrations do not create a table for it. Find needs a key, so rows are read only
            // through queries.
            modelBuilder.Entity<V_PRD_Product_Info>().HasNoKey().ToView("V_PRD_Product_Info");
        }
    }
}
