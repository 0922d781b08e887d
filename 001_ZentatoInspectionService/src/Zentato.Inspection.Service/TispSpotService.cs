/*
 * Manages inspection spots. It creates them with links to inspection content and
 * device-maintenance content, reads them back by id, QR code or search filters, updates their
 * fields and links, and marks them deleted. Most methods map view models to TISP_Spot entities
 * with AutoMapper and stamp audit fields from the current API user. They save through the spot
 * repository and throw an Exception when a save returns false. CreateOneByDevAsync instead
 * registers the spot, its device link and its content rows in the unit of work and ends with a
 * single commit or rollback. Link rows refer to a spot by its code, stored as a Guid for
 * inspection content and as a string for device-maintenance content.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Threading.Tasks;



namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Implements ITispSpotService; three of its interface members are not supported and throw
    /// NotSupportedException.
    /// </summary>
    public class TispSpotService : ITispSpotService
    {
        /// <summary>
        /// Repository for TISP_Spot rows; its SaveAsync is also the call made after
        /// TISP_SpotContent rows are created in CreateOneAsync and UpdateAsync.
        /// </summary>
        private readonly ITispSpotRepository _repository;
        private readonly ITispSpotContentRepository _tispSpotContentRepository;
        private readonly ITispContentRepository _tispContentRepository;
        private readonly ITmtnSpotDevOpsContentRepository _tmtnSpotDevOpsContentRepository;
        private readonly ITmtnDevOpsContentRepository _tmtnDevOpsContentRepository;

        private readonly ITispSpotUserRepository _tispSpotUserRepository;

        /// <summary>
        /// Product lookups used by GetSpotProductByQRCodeTAsync.
        /// </summary>
        private readonly ITprdProductService _tprdProductService;

        /// <summary>
        /// Used only by CreateOneByDevAsync, where rows registered through it are committed or
        /// rolled back together in that method's finally block.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Device-spot rows, read by GetSpotsConditionNoDevSpotRepeatAsync to leave out spots
        /// already tied to a device store.
        /// </summary>
        private readonly ITdevDevSpotRepository _tdevDevSpotRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which is written to every create and update audit field set in this
        /// class.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        /// <summary>
        /// Supplies the per-content count that GetSpotByQRCodeAsync uses to hide inspection items
        /// from a spot.
        /// </summary>
        private readonly ITispRecordItemRepository _tispRecordItemRepository;
        public TispSpotService(ITispRecordItemRepository tispRecordItemRepository, IClaimsAccessor claims, ITprdProductService tprdProductService, ITispSpotRepository repository, ITispSpotContentRepository tispSpotContentRepository, ITispSpotUserRepository tispSpotUserRepository, ITmtnSpotDevOpsContentRepository tmtnSpotDevOpsContentRepository
            , ITmtnDevOpsContentRepository tmtnDevOpsContentRepository, ITispContentRepository tispContentRepository, ITdevDevSpotRepository tdevDevSpotRepository, IUnitOfWork unitOfWork, IMapper mapper)
        {
            _claims = claims;
            _repository = repository;
            _tispSpotContentRepository = tispSpotContentRepository;
            _tispSpotUserRepository = tispSpotUserRepository;
            _tprdProductService = tprdProductService;
            _tispRecordItemRepository = tispRecordItemRepository;
            _tispContentRepository = tispContentRepository;
            _tmtnDevOpsContentRepository = tmtnDevOpsContentRepository;
            _tdevDevSpotRepository = tdevDevSpotRepository;
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _tmtnSpotDevOpsContentRepository = tmtnSpotDevOpsContentRepository;
        }

        /// <summary>
        /// Saves a single spot with no links; unlike the create-model overload it leaves C_Status
        /// as the mapper produced it.
        /// </summary>
        public async Task CreateOneAsync(TispSpotViewModel viewModel)
        {
            var spot = _mapper.Map<TISP_Spot>(viewModel);
            spot.C_CreateBy = _claims.ApiUserId;
            spot.D_CreateOn = DateTime.Now;
            spot.C_LastUpdatedBy = _claims.ApiUserId;
            spot.D_LastUpdatedOn = DateTime.Now;
            _repository.Create(spot);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        ///  @V1.1  增加创建巡检点功能
        public async Task CreateOneAsync(TispSpotCreateViewModel viewModel)
        {
            var spot = _mapper.Map<TISP_Spot>(viewModel);
            spot.C_CreateBy = _claims.ApiUserId;
            spot.D_CreateOn = DateTime.Now;
            spot.C_LastUpdatedBy = _claims.ApiUserId;
            spot.D_LastUpdatedOn = DateTime.Now;
            spot.C_Status = "1";
            _repository.Create(spot);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
            //巡检项内容是否为空
            if (viewModel.contentIdList is not null)
            {
                foreach (var contentId in viewModel.contentIdList)
                {
                    var spotContent = new TISP_SpotContent();
                    spotContent.C_SpotCode = spot.C_Code;
                    spotContent.C_ContentCode = contentId;
                    spotContent.C_CreateBy = _claims.ApiUserId;
                    spotContent.D_CreateOn = DateTime.Now;
                    _tispSpotContentRepository.Create(spotContent);
                    // Persisted through the spot repository's SaveAsync, not through
                    // _tispSpotContentRepository's.
                    var resultSpotContent = await _repository.SaveAsync();
                    if (!resultSpotContent)
                    {
                        throw new Exception("创建失败");
                    }
                }
            }
            //设备运维 - 巡检问题
            if (viewModel.devOpsContentIdList is not null)
            {
                foreach (var contentId in viewModel.devOpsContentIdList)
                {
                    var spotContent = new TMTN_SpotDevOpsContent();
                    // Device-maintenance links store the spot code as text and get their own fresh
                    // Guid id, unlike inspection content links.
                    spotContent.C_SpotCode = spot.C_Code.ToString();
                    spotContent.C_ID = Guid.NewGuid().ToString();
                    spotContent.C_DevOpsContentCode = contentId;
                    spotContent.C_CreateBy = _claims.ApiUserId;
                    spotContent.D_CreateOn = DateTime.Now;
                    spotContent.C_Status = "1";
                    _tmtnSpotDevOpsContentRepository.Create(spotContent);
                    var resultSpotContent = await _tmtnSpotDevOpsContentRepository.SaveAsync();
                    if (!resultSpotContent)
                    {
                        throw new Exception("创建失败");
                    }
                }
            }
        }

        /// <summary>
        /// 点位加设备运维 - 服务端
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateOneByDevAsync(TispSpotByDevCreateViewModel viewModel)
        {
            bool result = false;
            _unitOfWork.BeginTransaction();
            try
            {
                var spot = _mapper.Map<TISP_Spot>(viewModel);
                spot.C_CreateBy = _claims.ApiUserId;
                spot.D_CreateOn = DateTime.Now;
                spot.C_LastUpdatedBy = _claims.ApiUserId;
                spot.D_LastUpdatedOn = DateTime.Now;
                spot.C_Status = "1";
                // RegisterNew returns false to signal failure; each such check throws into the
                // catch below, so nothing registered so far is committed.
                result = await _unitOfWork.RegisterNew(spot);

                if (!result)
                {
                    throw new Exception("创建失败");
                }

                // Ties the new spot to the device store from the view model; the spot code is the
                // text form of spot.C_Code, the same form GetSpotsConditionNoDevSpotRepeatAsync
                // matches against.
                var devSpot = new TDEV_DevSpot();
                devSpot.C_ID = Guid.NewGuid().ToString();
                devSpot.C_SpotCode = spot.C_Code.ToString();
                devSpot.C_DevStoreCode = viewModel.C_DevStoreCode;
                devSpot.C_CreateBy = _claims.ApiUserId;
                devSpot.D_CreateOn = DateTime.Now;
                result = await _unitOfWork.RegisterNew(devSpot);

                if (!result)
                {
                    throw new Exception("创建失败");
                }
                // storeCode ends up as the C_StoreCode of the last mapped item, and
                // device-maintenance items are processed after inspection items, so they take
                // precedence. If both lists are null or empty it stays empty, every content and
                // link step below is skipped, and only the spot and device link are saved.
                string? storeCode = string.Empty;
                List<TISP_Content>? contentList = null;
                List<TMTN_DevOpsContent>? devOpsContentList = null;

                if (viewModel.contentList is not null)
                {
                    //巡检项内容是否为空
                    contentList = _mapper.Map<List<TISP_Content>>(viewModel.contentList);

                    foreach (var item in contentList)
                    {
                        // Inspection content gets a new Guid here, so its C_ID can be used as the
                        // link's content code below.
                        item.C_ID = Guid.NewGuid();
                        item.C_CreateBy = _claims.ApiUserId;
                        item.D_CreateOn = DateTime.Now;
                        item.C_Status = "1";
                        item.I_Sort = item.I_Sort;
                        storeCode = item.C_StoreCode;
                    }
                }

                //设备运维 - 巡检问题
                if (viewModel.devOpsContentList is not null)
                {
                    // Device-maintenance content keeps the C_ID the caller sent, which is what
                    // lets the de-duplication below recognise rows that already exist.
                    devOpsContentList = _mapper.Map<List<TMTN_DevOpsContent>>(viewModel.devOpsContentList);

                    foreach (var item in devOpsContentList)
                    {
                        item.C_ID = item.C_ID;
                        item.C_CreateBy = _claims.ApiUserId;
                        item.D_CreateOn = DateTime.Now;
                        item.C_Status = "1";
                        storeCode = item.C_StoreCode;
                    }
                }
                if (!storeCode.Equals(string.Empty))
                {
                    if (contentList is not null)
                    {
                        var haveContentList = _mapper.Map<List<TISP_Content>>(contentList);
                        // Loads every inspection content row of the store so that submitted items
                        // can be matched by name.
                        var allContentList = await _tispContentRepository.GetByConditionAsync(x => x.C_StoreCode == storeCode);
                        var allList = allContentList.ToList();
                        var otherContentList = new List<TISP_Content>();
                        // For each submitted item whose name already exists in the store, the
                        // first existing row with that name goes into otherContentList, so the
                        // spot links to it instead of to a duplicate.
                        if (allList.Any())
                        {
                            foreach (var content in contentList)
                            {
                                var item = allList.Where(x => x.C_Name == content.C_Name).FirstOrDefault();
                                if (item != null)
                                    otherContentList.Add(item);
                            }
                        }
                        //取当前点添加的巡检项
                        contentList?.RemoveAll(x => allList.Select(y => y.C_Name).Contains(x.C_Name));
                        // After RemoveAll only names new to the store remain, and these are
                        // inserted and linked with their fresh ids. Example: submitted names A and
                        // B, with B already in the store, insert A with a new id and give the spot
                        // two links, one to the new A and one to the existing B.
                        await _unitOfWork.RegisterRangeNew(contentList.ToList());
                        foreach (var content in contentList)
                        {
                            var spotContent = new TISP_SpotContent();
                            spotContent.C_SpotCode = spot.C_Code;
                            spotContent.C_ContentCode = content.C_ID;
                            spotContent.C_CreateBy = _claims.ApiUserId;
                            spotContent.D_CreateOn = DateTime.Now;
                            result = await _unitOfWork.RegisterNew(spotContent);
                            if (!result)
                            {
                                throw new Exception("创建失败");
                            }
                        }
                        // Links the spot to the pre-existing rows that were found by name.
                        foreach (var content in otherContentList)
                        {
                            var spotContent = new TISP_SpotContent();
                            spotContent.C_SpotCode = spot.C_Code;
                            spotContent.C_ContentCode = content.C_ID;
                            spotContent.C_CreateBy = _claims.ApiUserId;
                            spotContent.D_CreateOn = DateTime.Now;
                            result = await _unitOfWork.RegisterNew(spotContent);
                            if (!result)
                            {
                                throw new Exception("创建失败");
                            }
                        }
                    }

                    if (devOpsContentList is not null)
                    {
                        // Links are registered for every submitted device-maintenance item before
                        // filtering, using the caller's C_ID, so items already in the store are
                        // linked but not inserted again.
                        foreach (var content in devOpsContentList)
                        {
                            var spotContent = new TMTN_SpotDevOpsContent();
                            spotContent.C_SpotCode = spot.C_Code.ToString();
                            spotContent.C_ID = Guid.NewGuid().ToString();
                            spotContent.C_DevOpsContentCode = content.C_ID;
                            spotContent.C_CreateBy = _claims.ApiUserId;
                            spotContent.D_CreateOn = DateTime.Now;
                            spotContent.C_Status = "1";
                            result = await _unitOfWork.RegisterNew(spotContent);
                            if (!result)
                            {
                                throw new Exception("创建失败");
                            }
                        }

                        // Only items whose C_ID is not yet among the store's rows are registered
                        // as new. Example: submitted ids X and Y, with X already stored, produce
                        // two links and one inserted row, Y.
                        var allContentList = await _tmtnDevOpsContentRepository.GetByConditionAsync(x => x.C_StoreCode == storeCode);
                        devOpsContentList?.RemoveAll(x => allContentList.ToList().Select(y => y.C_ID).Contains(x.C_ID));
                        await _unitOfWork.RegisterRangeNew(devOpsContentList);
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                throw new Exception("创建失败");
            }
            finally
            {
                // Also runs when the catch rethrows, so the rollback happens before the exception
                // reaches the caller.
                if (result)
                    await _unitOfWork.CommitAsync();
                else
                    _unitOfWork.Rollback();
            }
        }

        /// <summary>
        /// Soft delete: the row stays and C_Status becomes "0", the counterpart of the "1" set on
        /// creation; its content links are left in place.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var spot = await _repository.GetByIdAsync(id);
            if (spot is null)
            {
                throw new Exception("没有此数据");
            }
            spot.C_Status = "0";
            spot.C_LastUpdatedBy = _claims.ApiUserId;
            spot.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(spot);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Maps whatever the repository's GetAllAsync returns, with no filter applied here, and
        /// materialises it into a list.
        /// </summary>
        public async Task<IEnumerable<TispSpotViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            var spotDtoList = _mapper.Map<IEnumerable<TispSpotViewModel>>(pagedList);
            return spotDtoList.ToList();
        }

        ///  @V1.1  基础数据下载
        public async Task<TispSpotViewModel?> GetSpotByQRCodeAsync(string qRCode, string storeCode)
        {
            var spotDto = await _repository.GetSpotByQRCodeAsync(qRCode, storeCode);
            if (spotDto is null)
            {
                return null;
            }
            var spotContent = _tispSpotContentRepository.GetBySpotCodeAsync(spotDto.C_Code);
            var spotContentDtoList = _mapper.Map<IEnumerable<TispContentViewModel>>
            (spotContent.Where(x => x.C_StoreCode == storeCode).ToList()).ToList();

            // Device-maintenance links are keyed by the text form of the spot code.
            var devOpsContent = _tmtnSpotDevOpsContentRepository.GetBySpotCodeAsync(spotDto.C_Code.ToString());
            var devOpsContentList = _mapper.Map<IEnumerable<TmtnDevOpsContentViewModel>>
            (devOpsContent.Where(x => x.C_StoreCode == storeCode).ToList()).ToList();

            //处理巡检项关联的未解决告警
            for (int i = spotContentDtoList.Count - 1; i >= 0; i--)
            {
                // Walks the list backwards so that removing an item does not shift the ones still
                // to be checked. Inspection content with a positive GetContentAlarmCout for this
                // spot is dropped from the result; device-maintenance content is not filtered this
                // way.
                var iCount = await _tispRecordItemRepository.GetContentAlarmCout(spotContentDtoList[i].C_ID, spotDto.C_Code);
                if (iCount > 0)
                {
                    spotContentDtoList.Remove(spotContentDtoList[i]);
                }
            }
            ;
            spotDto.ContentList = spotContentDtoList;
            spotDto.DevOpsContentList = devOpsContentList;
            return spotDto;
        }

        /// <summary>
        /// Never returns null. When no spot matches, products are searched by QR code and store and
        /// returned on a new, empty TispSpotViewModel; when one matches, products are searched by
        /// its spot code only.
        /// </summary>
        public async Task<TispSpotViewModel?> GetSpotProductByQRCodeTAsync(string qRCode, string storeCode)
        {
            var spotDto = await _repository.GetSpotByQRCodeAsync(qRCode, storeCode);
            IEnumerable<TprdProductViewModel> products;
            if (spotDto is null)
            {
                products = await _tprdProductService.GetConditionAsync(new TprdProductSearchModel()
                {
                    C_QRCode = qRCode,
                    C_StoreCode = storeCode
                });
                spotDto = new TispSpotViewModel();
            }
            else
            {
                products = await _tprdProductService.GetConditionAsync(new TprdProductSearchModel()
                {
                    C_SpotCode = spotDto.C_Code.ToString(),
                });
            }
            spotDto.ProductList = products;
            return spotDto;
        }

        /// <summary>
        /// Passes the repository's device-store lookup straight through, so the result is null
        /// whenever the repository returns null.
        /// </summary>
        public async Task<TispSpotDevStoreViewModel?> GetDevStoreByQRCodeAsync(string qRCode, string storeCode)
        {
            var spotDto = await _repository.GetDevStoreByQRCodeAsync(qRCode, storeCode);
            return spotDto;
        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs one clause for each optional filter that
        /// is not empty; name matches by substring, and the other filters match by exact equality.
        /// </summary>
        public async Task<IEnumerable<TispSpotViewModel>> GetSpotsConditionAsync(Model.SearchModel.TispSpotSearchModel searchModel)
        {
            var predicate = PredicateBuilder.New<TISP_Spot>(true);
            predicate.And(i => i.C_StoreCode.Equals(searchModel.C_StoreCode));
            if (!String.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            if (!String.IsNullOrEmpty(searchModel.C_Status))
                predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            if (!String.IsNullOrEmpty(searchModel.C_Number))
                predicate = predicate.And(i => i.C_Number.Equals(searchModel.C_Number));
            if (!String.IsNullOrEmpty(searchModel.C_Position))
                predicate = predicate.And(i => i.C_Position.Equals(searchModel.C_Position));
            if (!String.IsNullOrEmpty(searchModel.C_QRCode))
                predicate = predicate.And(i => i.C_QRCode.Equals(searchModel.C_QRCode));

            if (!String.IsNullOrEmpty(searchModel.C_AreaCode))
                predicate = predicate.And(i => i.C_AreaCode.Equals(searchModel.C_AreaCode));

            // Paging and the "-D_CreateOn" order string are handed to the repository. The total
            // row count is written back to searchModel.TotalCount, so callers read it from the
            // model they passed in.
            var list = await _repository.GetPageAsync(predicate, "-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TISP_Spot>, List<TispSpotViewModel>>(list.Rows);
            return dtoList;
        }

        /// <summary>
        /// Same filters as GetSpotsConditionAsync, plus the exclusion of every spot whose code, as
        /// text, appears as C_SpotCode in a TDEV_DevSpot row, such as the rows CreateOneByDevAsync
        /// registers.
        /// </summary>
        public async Task<IEnumerable<TispSpotViewModel>> GetSpotsConditionNoDevSpotRepeatAsync(Model.SearchModel.TispSpotSearchModel searchModel)
        {
            var predicate = PredicateBuilder.New<TISP_Spot>(true);
            // SpotCode is the projection of all device-spot codes and is used inside the
            // predicate's Contains clause.
            var devSpotList = _tdevDevSpotRepository.GetAll();
            var SpotCode = devSpotList.Select(t => t.C_SpotCode);
            predicate.And(i => i.C_StoreCode.Equals(searchModel.C_StoreCode));
            if (!String.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            if (!String.IsNullOrEmpty(searchModel.C_Status))
                predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            if (!String.IsNullOrEmpty(searchModel.C_Number))
                predicate = predicate.And(i => i.C_Number.Equals(searchModel.C_Number));
            if (!String.IsNullOrEmpty(searchModel.C_Position))
                predicate = predicate.And(i => i.C_Position.Equals(searchModel.C_Position));
            if (!String.IsNullOrEmpty(searchModel.C_QRCode))
                predicate = predicate.And(i => i.C_QRCode.Equals(searchModel.C_QRCode));

            if (!String.IsNullOrEmpty(searchModel.C_AreaCode))
                predicate = predicate.And(i => i.C_AreaCode.Equals(searchModel.C_AreaCode));

            predicate = predicate.And(i => !SpotCode.Contains(i.C_Code.ToString()));
            var list = await _repository.GetPageAsync(predicate, "-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TISP_Spot>, List<TispSpotViewModel>>(list.Rows);
            return dtoList;
        }

        /// <summary>
        /// Returns null for an unknown id. Both link lookups use the id passed in as the spot code,
        /// and only linked content whose store code matches the spot's own is returned.
        /// </summary>
        public async Task<TispSpotViewModel?> GetByIdAsync(Guid id)
        {
            var spot = await _repository.GetByIdAsync(id);
            if (spot is null)
            {
                return null;
            }

            var spotDto = _mapper.Map<TispSpotViewModel>(spot);

            var spotContent = _tispSpotContentRepository.GetBySpotCodeAsync(id);
            var spotContentDtoList = _mapper.Map<IEnumerable<TispContentViewModel>>
                (spotContent.Where(x => x.C_StoreCode == spot.C_StoreCode).ToList());
            spotDto.ContentList = spotContentDtoList;

            var spotDevOpsContent = _tmtnSpotDevOpsContentRepository.GetBySpotCodeAsync(id.ToString());
            var spotDevOpsContentList = _mapper.Map<IEnumerable<TmtnDevOpsContentViewModel>>
               (spotDevOpsContent.Where(x => x.C_StoreCode == spot.C_StoreCode).ToList());
            spotDto.DevOpsContentList = spotDevOpsContentList;

            return spotDto;
        }

        /// <summary>
        /// Saves the spot's own fields first, then replaces its links. The audit fields are set
        /// before _mapper.Map copies updateModel onto the entity, so they keep these values only if
        /// the mapping leaves those members alone.
        /// </summary>
        public async Task UpdateAsync(Guid id, TispSpotUpdateViewModel updateModel)
        {
            var spot = await _repository.GetByIdAsync(id);
            if (spot is null)
            {
                throw new Exception("没有此点");
            }
            spot.C_LastUpdatedBy = _claims.ApiUserId;
            spot.D_LastUpdatedOn = DateTime.Now;
            _mapper.Map(updateModel, spot);
            _repository.Update(spot);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
            //巡检项内容是否为空
            if (updateModel.contentIdList is not null)
            {
                // Replace rule: a null list leaves the existing links untouched, while an empty
                // list deletes them all and adds none. Each new link is saved on its own, so a
                // failed save leaves the earlier new links in place.
                await _tispSpotContentRepository.DeleteBySpotIdAsync(id);

                foreach (var contentId in updateModel.contentIdList)
                {
                    var spotContent = new TISP_SpotContent();
                    spotContent.C_SpotCode = id;
                    spotContent.C_ContentCode = contentId;
                    spotContent.C_CreateBy = _claims.ApiUserId;
                    spotContent.D_CreateOn = DateTime.Now;
                    _tispSpotContentRepository.Create(spotContent);
                    var resultSpotContent = await _repository.SaveAsync();
                    if (!resultSpotContent)
                    {
                        throw new Exception("创建失败");
                    }
                }
            }
            ///  @V1.2  增设备运维巡检问题
            if (updateModel.devOpsContentIdList is not null)
            {
                // Same replace rule for device-maintenance links, which are deleted by the text
                // form of the id.
                await _tmtnSpotDevOpsContentRepository.DeleteBySpotIdAsync(id.ToString());
                foreach (var contentId in updateModel.devOpsContentIdList)
                {
                    var spotContent = new TMTN_SpotDevOpsContent();
                    spotContent.C_SpotCode = id.ToString();
                    spotContent.C_ID = Guid.NewGuid().ToString();
                    spotContent.C_DevOpsContentCode = contentId;
                    spotContent.C_CreateBy = _claims.ApiUserId;
                    spotContent.D_CreateOn = DateTime.Now;
                    spotContent.C_Status = "1";
                    _tmtnSpotDevOpsContentRepository.Create(spotContent);
                    var resultSpotContent = await _tmtnSpotDevOpsContentRepository.SaveAsync();
                    if (!resultSpotContent)
                    {
                        throw new Exception("创建失败");
                    }
                }
            }
        }

        /// <summary>
        /// An unchanged, non-empty QR code and an empty new code skip the check. A different
        /// non-empty code is rejected when GetSpotsConditionAsync, called with that code and the
        /// spot's store code, returns any spot.
        /// </summary>
        public async Task UpdateConfigureSpotAsync(Guid id, TispSpotConfigureUpdateViewModel updateModel)
        {
            var spot = await _repository.GetByIdAsync(id);
            if (spot is null)
            {
                throw new Exception("没有此巡检点");
            }
            // Keeping the same code needs no lookup, so this branch does nothing.
            if (!String.IsNullOrEmpty(spot.C_QRCode) && spot.C_QRCode.Equals(updateModel.C_QRCode))
            {

            }
            else if (!String.IsNullOrEmpty(updateModel.C_QRCode))
            {
                var spotTwo = await GetSpotsConditionAsync(new Model.SearchModel.TispSpotSearchModel()
                {
                    C_QRCode = updateModel.C_QRCode,
                    C_StoreCode = spot.C_StoreCode
                });
                if (spotTwo.Any())
                {
                    throw new Exception("此二维码已经分配给了巡检点");
                }
            }
            spot.C_LastUpdatedBy = _claims.ApiUserId;
            spot.D_LastUpdatedOn = DateTime.Now;
            if (!String.IsNullOrEmpty(updateModel.C_ImageUrl))
                spot.C_ImageUrl = updateModel.C_ImageUrl;
            // GPS changes only when IsUpdateGPS is true and the image only when a non-empty URL is
            // given. QR code and offset are always overwritten, so an empty C_QRCode sets the
            // spot's code to that empty or null value.
            if (updateModel.IsUpdateGPS)
            {
                spot.C_GPS = updateModel.C_GPS;
            }

            spot.C_QRCode = updateModel.C_QRCode; // 二维码
            spot.I_Offset = updateModel.I_Offset; // GPS偏移量
            _repository.Update(spot);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// An empty imageUrl keeps the current image but still saves, which updates only the audit
        /// fields.
        /// </summary>
        public async Task UpdateSpotImageAsync(Guid id, string imageUrl)
        {
            var spot = await _repository.GetByIdAsync(id);
            if (spot is null)
            {
                throw new Exception("没有此巡检点");
            }
            spot.C_LastUpdatedBy = _claims.ApiUserId;
            spot.D_LastUpdatedOn = DateTime.Now;
            if (!String.IsNullOrEmpty(imageUrl))
                spot.C_ImageUrl = imageUrl;

            _repository.Update(spot);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Not supported by this service; calling it always throws.
        /// </summary>
        public Task<int> UpdateOneAsync(TispSpotViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported; always throws.
        /// </summary>
        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported; always throws. Searches go through GetSpotsConditionAsync instead, which
        /// filters on the TISP_Spot entity.
        /// </summary>
        public Task<IEnumerable<TispSpotViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TispSpotViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
