/*
 * Defines plain data-carrying classes for inspection spots and their contents, routes, regions and
 * assigned users, for security inspection records with items and images, and for organizations,
 * posts and roles. The only computed members are NumberName, which joins a spot's number and name,
 * and InspectionContentoptions, which is derived from InspectionContent. Several entities come in
 * paired shapes: a flat one that holds a single related item per object, and a grouped one that
 * holds those items in a list. There are also separate create and update shapes. Most classes
 * derive from BaseViewModel, but none of the update shapes do.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// Represents a route with its spot links nested in SpotRouteList. Its C_CreateBy and
    /// C_LastUpdatedBy are strings, while TispSpotRouteViewModel and most other view models here
    /// type these audit fields as Guid, so values copied between them need converting.
    /// </summary>
    public class TispRouteViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Name { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
        public IEnumerable<TispSpotRouteViewModel> SpotRouteList { get; set; }
    }

    /// <summary>
    /// Holds only the spot fields that are reconfigured together (QR code, GPS, offset, image) and
    /// has no identifier of its own. It does not derive from BaseViewModel.
    /// </summary>
    public class TispSpotConfigureUpdateViewModel
    {
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public int I_Offset { get; set; }
        public string C_ImageUrl { get; set; }
        /// <summary>
        /// This is a plain bool, so it reads false unless a caller sets it.
        /// </summary>
        public bool IsUpdateGPS { get; set; }
    }

    /// <summary>
    /// Grouped counterpart of TispSpotsContentsViewModel: it has the same spot fields, but the
    /// contents are gathered in SpotContentList instead of one content per object.
    /// </summary>
    public class TispSpotContentsViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        public string C_ImageUrl { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns a list.
        /// </summary>
        public IList<SpotContent> SpotContentList { get; set; }
    }

    public class SpotContent
    {
        public Guid C_ContentId { get; set; }
        public string C_ContentName { get; set; }
        public string C_ContentAlarmLevel { get; set; }
    }

    /// <summary>
    /// Carries only a remark and a status. Status is a char here, while many other view models in
    /// this file use a string for C_Status, so the two cannot be assigned to each other directly.
    /// </summary>
    public class TispSpotContentUpdateViewModel
    {
        public string C_Remark { get; set; }
        public char C_Status { get; set; }
    }

    /// <summary>
    /// Link object between one content (C_ContentCode) and one spot (C_SpotCode), with its own C_ID
    /// and creation audit fields.
    /// </summary>
    public class TispSpotContentViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_ContentCode { get; set; }
        public Guid C_SpotCode { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }

    /// <summary>
    /// Input for creating a spot. Contents are referenced only by identifier: contentIdList holds
    /// Guids, while devOpsContentIdList holds strings, so the two lists are typed differently and
    /// cannot be merged without conversion.
    /// </summary>
    public class TispSpotCreateViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Remark { get; set; }
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        /// <summary>
        /// The map coordinates are nullable decimals, so a spot can be sent without a map position.
        /// Compare I_Offset below, which is a plain int.
        /// </summary>
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }

        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        /// <summary>
        /// An unassigned int reads 0, so a request that leaves the offset out is indistinguishable
        /// from one that sends 0.
        /// </summary>
        public int I_Offset { get; set; }
        /// <summary>
        /// 巡检内容名称
        /// </summary>
        public List<Guid> contentIdList { get; set; }
        /// <summary>
        /// DevOps巡检内容名称
        /// </summary>
        public List<string> devOpsContentIdList { get; set; }
    }
    /// <summary>
    /// Variant of TispSpotCreateViewModel that carries full content objects in contentList and
    /// devOpsContentList instead of identifier lists, and adds C_DevStoreCode.
    /// </summary>
    public class TispSpotByDevCreateViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Remark { get; set; }
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public int I_Offset { get; set; }
        public string C_DevStoreCode { get; set; }
     
        /// <summary>
        /// 巡检内容名称
        /// </summary>
        public List<TispContentViewModel> contentList { get; set; }
        /// <summary>
        /// DevOps巡检内容名称
        /// </summary>
        public List<TmtnDevOpsContentViewModel> devOpsContentList { get; set; }
    }

    /// <summary>
    /// Spot shape with its contents as an IEnumerable of content view models and a full set of
    /// audit fields typed as Guid and DateTime.
    /// </summary>
    public class TispSpotNewRecordViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        public string C_ImageUrl { get; set; }
        public IEnumerable<TispContentViewModel> ContentList { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        /// <summary>
        /// Initialized to '1', so an instance whose status is never set still carries that value
        /// rather than the char default.
        /// </summary>
        public char C_Status { get; set; } = '1';
    }

    /// <summary>
    /// Carries two independent identifier lists. Nothing in this class ties their lengths or order
    /// to each other.
    /// </summary>
    public class TispSpotRegionCreateViewModel : BaseViewModel
    {
        public List<Guid> SpotIdList { get; set; }
        public List<Guid> RegionIdList { get; set; }
    }

    /// <summary>
    /// Link object between one region (C_RegionCode) and one spot (C_SpotCode), with full audit
    /// fields and a string status.
    /// </summary>
    public class TispSpotRegionViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_RegionCode { get; set; }
        public Guid C_SpotCode { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Same shape as TispSpotRegionCreateViewModel, but its properties use lower-camel names
    /// (spotIdList, routeIdList) where the region one uses SpotIdList and RegionIdList.
    /// </summary>
    public class TispSpotRouteCreateViewModel : BaseViewModel
    {
        public List<Guid> spotIdList { get; set; }
        public List<Guid> routeIdList { get; set; }
    }

    /// <summary>
    /// Link object between one route (C_RouteCode) and one spot (C_SpotCode). TispRouteViewModel
    /// nests a list of these.
    /// </summary>
    public class TispSpotRouteViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_RouteCode { get; set; }
        public Guid C_SpotCode { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Flat form pairing one spot with exactly one content: the content's id, name and alarm level
    /// sit beside the spot fields. A spot with three contents therefore appears as three of these
    /// objects, but as one TispSpotContentsViewModel.
    /// </summary>
    public class TispSpotsContentsViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        public string C_ImageUrl { get; set; }
        public Guid C_ContentId { get; set; }
        public string C_ContentName { get; set; }
        public string C_ContentAlarmLevel { get; set; }
    }

    /// <summary>
    /// Flat form pairing one region with one spot, plus the spot's GPS and status.
    /// TispSpotsRegionViewModel holds the same region fields with the spots moved into
    /// RegionSpotList.
    /// </summary>
    public class TispSpotsRegionsViewModel : BaseViewModel
    {
        public string C_RegionName { get; set; }
        public Guid C_RegionID { get; set; }
        public Guid C_SpotID { get; set; }
        public string C_RegionImageUrl { get; set; }
        public string C_SpotName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_UserName { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public string C_SpotGPS { get; set; }
        public string C_SpotStatus { get; set; }
    }

    /// <summary>
    /// Grouped region shape. Each RegionSpot keeps only the spot fields (id, name, GPS, status)
    /// that vary per spot in the flat form.
    /// </summary>
    public class TispSpotsRegionViewModel : BaseViewModel
    {
        public Guid C_RegionID { get; set; }
        public string C_RegionName { get; set; }
        public string C_RegionImageUrl { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_UserName { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public IList<RegionSpot> RegionSpotList { get; set; }
    }

    public class RegionSpot
    {
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
        public string C_SpotGPS { get; set; }
        public string C_SpotStatus { get; set; }
    }

    /// <summary>
    /// Flat form pairing one route with one spot. Unlike the grouped TispSpotsRouteViewModel, it
    /// also carries C_StoreCode.
    /// </summary>
    public class TispSpotsRoutesViewModel : BaseViewModel
    {
        public string C_RouteName { get; set; }
        public Guid C_RouteID { get; set; }
        public Guid C_SpotID { get; set; }
        public string C_StoreCode { get; set; }
        public string C_RouteImageUrl { get; set; }
        public string C_SpotName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_UserName { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Grouped route shape. RouteSpot keeps only the spot id and name, so the flat form's per-spot
    /// fields are not carried here.
    /// </summary>
    public class TispSpotsRouteViewModel : BaseViewModel
    {
        public Guid C_RouteID { get; set; }
        public string C_RouteName { get; set; }
        public string C_RouteImageUrl { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_UserName { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public IList<RouteSpot> RouteSpotList { get; set; }
    }

    public class RouteSpot
    {
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
    }

    /// <summary>
    /// Flat form pairing one spot with one user. TispSpotUsersViewModel holds the same spot fields
    /// with the users gathered in SpotUserList.
    /// </summary>
    public class TispSpotsUsersViewModel : BaseViewModel
    {
        public string C_Remark { get; set; }
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
        public string C_Number { get; set; }
        public string C_GPS { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public Guid C_UserID { get; set; }
        public string C_UserName { get; set; }
    }

    /// <summary>
    /// Input for updating a spot. It has no identifier and does not derive from BaseViewModel. Like
    /// the create shape, it carries contents as a Guid list and a string list.
    /// </summary>
    public class TispSpotUpdateViewModel
    {
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public string C_ImageUrl { get; set; }
        public int I_Offset { get; set; }

        public List<Guid> contentIdList { get; set; }
        public List<string> devOpsContentIdList { get; set; }
    }

    /// <summary>
    /// A single C_Remark accompanies both identifier lists, so every spot-user link created from
    /// one instance shares the same remark.
    /// </summary>
    public class TispSpotUserCreateViewModel : BaseViewModel
    {
        public List<Guid> spotIdList { get; set; }
        public List<Guid> userIdList { get; set; }
        public string C_Remark { get; set; }
    }

    public class TispSpotUsersViewModel : BaseViewModel
    {
        public string C_Remark { get; set; }
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
        public string C_Number { get; set; }
        public string C_GPS { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public IList<SpotUser> SpotUserList { get; set; }
    }

    public class SpotUser
    {
        public Guid C_UserID { get; set; }
        public string C_UserName { get; set; }
    }

    /// <summary>
    /// Carries only a remark and a char status, the same shape as TispSpotContentUpdateViewModel.
    /// </summary>
    public class TispSpotUserUpdateViewModel
    {
        public string C_Remark { get; set; }
        public char C_Status { get; set; }
    }

    /// <summary>
    /// Link object between one user and one spot, with the store and display names carried
    /// alongside the two Guid keys.
    /// </summary>
    public class TispSpotUserViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_UserCode { get; set; }
        public Guid C_SpotCode { get; set; }
        public string C_Remark { get; set; }
        public string StoreName { get; set; }
        public string StoreCode { get; set; }
        public string C_UserName { get; set; }
        public string C_SpotName { get; set; }
    }

    /// <summary>
    /// Groups spots under one store.
    /// </summary>
    public class TispUserStoreRouteSpotViewModel : BaseViewModel
    {
        public string StoreCode { get; set; }
        public string StoreName { get; set; }
        /// <summary>
        /// Despite its name, this list holds SimSpot items, which carry a spot code and name and no
        /// user fields.
        /// </summary>
        public IList<SimSpot> SpotUserList { get; set; }
    }

    public class SimSpot
    {
        public Guid C_SpotCode { get; set; }
        public string C_SpotName { get; set; }
    }

    /// <summary>
    /// Full spot shape with its inspection contents, DevOps contents and products as nested
    /// sequences, plus store, area and map placement.
    /// </summary>
    public class TispSpotViewModel : BaseViewModel
    {
        public TispSpotViewModel()
        {
        }

        /// <summary>
        /// Built on every read as C_Number, two spaces, then C_Name. For example, number "A01" and
        /// name "Gate" give "A01  Gate". A null part concatenates as an empty string, so number
        /// "A01" with no name gives "A01  ".
        /// </summary>
        public string NumberName
        {
            get => number + "  " + name;
            set
            {
                numberName = number + "  " + name;
            }
        }

        public Guid C_Code { get; set; }
        /// <summary>
        /// Backing field for C_Number. NumberName reads it directly.
        /// </summary>
        private string number;
        /// <summary>
        /// 编号
        /// </summary>
        public string C_Number
        {
            get => number;
            set => number = value;
        }
        /// <summary>
        /// Backing field for C_Name. NumberName reads it directly.
        /// </summary>
        private string name;
        /// <summary>
        /// 自定义编号
        /// </summary>
        public string C_Name
        {
            get => name;
            set => name = value;
        }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// 巡检时间偏移量（分钟数，正整数）
        /// </summary>
        public int I_Offset { get; set; }
        public string C_ImageUrl { get; set; }

        /// <summary>
        /// ContentList and DevOpsContentList hold different element types, so the two kinds of
        /// content are kept apart instead of sharing one sequence.
        /// </summary>
        public IEnumerable<TispContentViewModel> ContentList { get; set; }
        public IEnumerable<TmtnDevOpsContentViewModel> DevOpsContentList { get; set; }

        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public string C_Status { get; set; }

        public IEnumerable<TprdProductViewModel> ProductList { get; set; }
        private string numberName;
    }

    /// <summary>
    /// Same spot fields and NumberName rule as TispSpotViewModel, without the content and product
    /// sequences, and extended with the DevStore code, name and number fields. It does not derive
    /// from BaseViewModel.
    /// </summary>
    public class TispSpotDevStoreViewModel
    {
        public TispSpotDevStoreViewModel()
        {
        }

        /// <summary>
        /// Joins C_Number and C_Name with two spaces on each read, exactly as
        /// TispSpotViewModel.NumberName does.
        /// </summary>
        public string NumberName
        {
            get => number + "  " + name;
            set
            {
                numberName = number + "  " + name;
            }
        }

        public Guid C_Code { get; set; }
        private string number;
        /// <summary>
        /// 编号
        /// </summary>
        public string C_Number
        {
            get => number;
            set => number = value;
        }
        private string name;
        /// <summary>
        /// 自定义编号
        /// </summary>
        public string C_Name
        {
            get => name;
            set => name = value;
        }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// 巡检时间偏移量（分钟数，正整数）
        /// </summary>
        public int I_Offset { get; set; }
        public string C_ImageUrl { get; set; }

        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public string C_Status { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_DevStoreName { get; set; }
        public string C_DevNumberCode { get; set; }
        
        private string numberName;
    }

    /// <summary>
    /// Holds content-level counts for four outcomes. The members are typed dynamic, so member
    /// access on them is resolved at run time rather than checked by the compiler.
    /// </summary>
    public class TodaySpotContentStatistics : BaseViewModel
    {
        public dynamic Normal { get; set; }
        public dynamic Abnormal { get; set; }
        public dynamic ConfirmAbnormal { get; set; }
        public dynamic Recovery { get; set; }
    }

    /// <summary>
    /// Spot-level counterpart of TodaySpotContentStatistics with only the normal and abnormal
    /// members, also typed dynamic.
    /// </summary>
    public class TodaySpotStatistics : BaseViewModel
    {
        public dynamic Normal { get; set; }
        public dynamic Abnormal { get; set; }
    }

    /// <summary>
    /// Input for a security record on one spot (C_SpotCode). Its items arrive in
    /// TispRecordItemList, each with its own content, remark, status and file paths.
    /// </summary>
    public class TsecRecordCreateViewModel : BaseViewModel
    {
        public Guid C_SpotCode { get; set; }
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }

        public IEnumerable<TsecRecordItemCreateViewModel> TispRecordItemList { get; set; }
    }

    public class TsecRecordItemCreateViewModel : BaseViewModel
    {
        public Guid C_RecordItemCode { get; set; }
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }

        /// <summary>
        /// Paths of files attached to this one item, held as an IList of strings.
        /// </summary>
        public IList<string> FilePaths { get; set; }
    }

    /// <summary>
    /// Read shape combining one record item with its inspection result, content and spot details
    /// for display. Unlike TsecRecordItemViewModel, its creation and update times are nullable.
    /// </summary>
    public class TsecRecordItemDetailViewModel : BaseViewModel
    {
        public Guid RecordId { get; set; }

        public string SecurityCreateByName { get; set; }

        public Guid C_ID { get; set; }
        public Guid C_RecordItemCode { get; set; }
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime? D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// Backing field shared by InspectionContent and InspectionContentoptions.
        /// </summary>
        private string inspectionContent;
        public string InspectionContent { get => inspectionContent; set => inspectionContent = value; }
        /// <summary>
        /// Not stored: each read calls GetInspectionContentoptions with the current
        /// inspectionContent. Setting InspectionContent therefore changes what the next read
        /// returns.
        /// </summary>
        public List<Option> InspectionContentoptions => GetInspectionContentoptions(inspectionContent);

        public string InspectionRemark { get; set; }
        public string InspectionStatus { get; set; }
        public DateTime InspectionTime { get; set; }
        public string InspectionUserName { get; set; }

        public string ContentAlarmLevel { get; set; }
        public string ContentName { get; set; }
        
        public string SpotName { get; set; }
        public string SpotNumber { get; set; }
        public string SpotImage { get; set; }
    }

    public class TsecRecordItemViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_RecordItemCode { get; set; }
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Item shape with all its images in RecordImageList. The singular
    /// TsecRecordItemWithImageViewModel instead flattens one image's id, URL and status into the
    /// item fields, one object per image.
    /// </summary>
    public class TsecRecordItemWithImagesViewModel : BaseViewModel
    {
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
        public IEnumerable<MtnRecordImage> RecordImageList { get; set; }
    }

    public class TsecRecordItemWithImageViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
        public Guid C_RecordImageId { get; set; }
        public string C_ImageURL { get; set; }
        public string RecordImageStatus { get; set; }
    }

    /// <summary>
    /// Update input for a record. Its C_Status is a char, like the other update shapes in this
    /// file.
    /// </summary>
    public class TsecRecordUpdateViewModel
    {
        public string C_InspectionContent { get; set; }
        public string C_Remark { get; set; }
        public char C_Status { get; set; }
    }

    /// <summary>
    /// Record shape whose C_Status is a char, where TsecRecordItemViewModel uses a string for the
    /// same field.
    /// </summary>
    public class TsecRecordViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_RecordItemCode { get; set; }
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public char C_Status { get; set; }
    }

    /// <summary>
    /// Carries the new password in two separate fields. The class itself does not compare them.
    /// </summary>
    public class ChangePasswordModel
    {
        public string OldPassWord { get; set; }
        public string NewPassWordFrist { get; set; }
        public string NewPassWordTwo { get; set; }
    }

    /// <summary>
    /// Input for creating an organization.
    /// </summary>
    public class TsysOrganizeCreateViewModel : BaseViewModel
    {
        public string C_LicenseCode { get; set; }
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        /// <summary>
        /// Nullable, so an organization can be created with no parent code.
        /// </summary>
        public Guid? C_ParentCode { get; set; }
        public string C_Type { get; set; }
        public string C_Phone { get; set; }
        public string C_Linker { get; set; }
        public string C_GIS { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
    }

    /// <summary>
    /// Groups organization trees into four separate sequences, one per kind named by its property.
    /// </summary>
    public class TsysOrg
    {
        public IEnumerable<TsysOrganizeTree> OwnerOrgList { get; set; }
        public IEnumerable<TsysOrganizeTree> SuperviseOrgList { get; set; }
        public IEnumerable<TsysOrganizeTree> SupplierOrgList { get; set; }
        public IEnumerable<TsysOrganizeTree> PlatformOrgList { get; set; }
    }

    /// <summary>
    /// Node of an organization tree. Each node holds its sub-organizations in Children, so a tree
    /// nests to any depth through this one type.
    /// </summary>
    public class TsysOrganizeTree
    {
        public int K_ID { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_LicenseName { get; set; }
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        public string C_LName { get; set; }
        public string C_Level { get; set; }
        public Guid? C_ParentCode { get; set; }
        public string C_Type { get; set; }
        public string C_Phone { get; set; }
        public string C_Linker { get; set; }
        public string C_GIS { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// Not initialized here, so a node stays null until a caller assigns a list.
        /// </summary>
        public List<TsysOrganizeTree> Children { get; set; }
        /// <summary>
        /// Defaults to true, so every node starts open unless a caller sets it otherwise.
        /// </summary>
        public bool Open { get; set; } = true;
    }

    /// <summary>
    /// Organization update input. It omits the license code, parent code and level, so those fields
    /// are not carried by this shape.
    /// </summary>
    public class TsysOrganizeUpdateViewModel
    {
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        public string C_Type { get; set; }
        public string C_Phone { get; set; }
        public string C_Linker { get; set; }
        public string C_GIS { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Flat organization shape with the same fields as TsysOrganizeTree, except it has no license
    /// name, Children or Open.
    /// </summary>
    public class TsysOrganizeViewModel : BaseViewModel
    {
        public int K_ID { get; set; }
        public string C_LicenseCode { get; set; }
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        public string C_LName { get; set; }
        public string C_Level { get; set; }
        public Guid? C_ParentCode { get; set; }
        public string C_Type { get; set; }
        public string C_Phone { get; set; }
        public string C_Linker { get; set; }
        public string C_GIS { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    public class TsysPostCreateViewModel : BaseViewModel
    {
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public int I_Sort { get; set; }
        public string C_Remark { get; set; }
    }

    public class TsysPostUpdateViewModel
    {
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public int I_Sort { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Uses G_-prefixed names for its Guid identifier and audit users, where the other view models
    /// here use C_.
    /// </summary>
    public class TsysPostViewModel : BaseViewModel
    {
        public Guid G_ID { get; set; }
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public int I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid G_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid G_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Input for creating a role. I_Sort is nullable, so a role can be sent without a sort value.
    /// </summary>
    public class TsysRoleCreateViewModel : BaseViewModel
    {
        public string C_LicenseCode { get; set; }
        public string C_Name { get; set; }
        public string C_Description { get; set; }
        public int? I_Sort { get; set; }
    }
}
