/*
 * Manages web SCADA device-spot records through a repository and builds the HTML and value strings
 * that a web page binds to. Create and update both map the incoming model onto the entity and
 * rebuild its C_CalFormula JSON from the optional submitted formula list plus the min/max,
 * FMin/FMax and alarm fields. Only after the spot save succeeds do they write box-code rows
 * through the device-box repository, keyed by the spot's C_DevCode. Deletion is either soft
 * (C_Status "0") or physical, and GetAllAsync and the per-device lookups return only rows whose
 * C_Status is "1". Value queries gather the active spots of one device and pass their names, group
 * names and formulas, with the node services, to FanyiHelper.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Zentato.Inspection.Common.Helper;
using Microsoft.AspNetCore.NodeServices;
using LinqKit;
using Zentato.Inspection.Repository.DEV;
using Zentato.Inspection.Repository.DEV.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Common.Extensions;
using System.Collections.Generic;
using System.Linq;
using Zentato.Inspection.Common.Accessor.Interface;
using AutoMapper;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Every dependency arrives through the constructor; the claims accessor supplies the user id
    /// and name stamped on created, updated and box rows.
    /// </summary>
    public class TdevWebScadaDevSpotService : ITdevWebScadaDevSpotService
    {
        private readonly ITdevWebScadaDevSpotRepository _repository;
        private readonly IMapper _mapper;

        /// <summary>
        /// Source of ApiUserId and ApiUserName for the audit fields written by create, update and
        /// soft delete.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        /// <summary>
        /// Used only as an argument to FanyiHelper.GetWebScadaDevSpotValue.
        /// </summary>
        private readonly INodeServices _services;

        /// <summary>
        /// Holds box-code rows whose C_DevStoreCode equals a spot's C_DevCode.
        /// </summary>
        private readonly IDevBoxRepository _devBoxRepository;
        public TdevWebScadaDevSpotService(IClaimsAccessor claims, INodeServices services,
            ITdevWebScadaDevSpotRepository repository,
             IMapper mapper,IDevBoxRepository devBoxRepository)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _services = services;
            _devBoxRepository = devBoxRepository;
        }

        /// <summary>
        /// New records always start with a fresh GUID id, the current user and time, C_Status "1"
        /// and C_Type "1".
        /// </summary>
        public async Task CreateAsync(TdevWebScadaDevSpotCreateModel viewModel)
        {

            var content = _mapper.Map<TDEV_WebScadaDevSpot>(viewModel);

            // C_ID must be set here because C_ControlID and C_DevSpotCode are derived from it
            // further down.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;

            content.C_Status = "1";
            content.C_Type = "1";

            // Submitted entries come first, then generated ones in the fixed order changecolour,
            // minchangecolour, alarmlight. For example, MinValue "10", an empty MaxValue and
            // AlarmValue "5" add changecolour with Value holding "10" and the empty MaxValue, then
            // alarmlight with "5".
            List<CalFormula> calFormulaList = new List<CalFormula>();
            if (viewModel.IsCalFormula)
            {
                if (!string.IsNullOrWhiteSpace(viewModel.C_CalFormula))
                {
                    // Malformed JSON makes DeserializeObject throw, which ends the create before
                    // anything is saved.
                    var calsList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<CalFormula>>(viewModel.C_CalFormula);
                    if (calsList != null && calsList.Count > 0)
                    {
                        // Unlike UpdateAsync, submitted entries are not filtered by name here, so
                        // entries named like the generated ones are kept alongside them.
                        calFormulaList.AddRange(calsList);
                    }

                }
            }
            // One non-blank bound is enough; the other is still queued exactly as given, so the
            // queue always holds two items with the minimum first.
            if (!string.IsNullOrWhiteSpace(viewModel.MinValue) || !string.IsNullOrWhiteSpace(viewModel.MaxValue))
            {
                Queue<string> qu = new Queue<string>();
                qu.Enqueue(viewModel.MinValue);
                qu.Enqueue(viewModel.MaxValue);
                calFormulaList.Add(new CalFormula { Name = "changecolour", Value = qu });
            }
            if (!string.IsNullOrWhiteSpace(viewModel.FMinValue) || !string.IsNullOrWhiteSpace(viewModel.FMaxValue))
            {
                Queue<string> qu = new Queue<string>();
                qu.Enqueue(viewModel.FMinValue);
                qu.Enqueue(viewModel.FMaxValue);
                calFormulaList.Add(new CalFormula { Name = "minchangecolour", Value = qu });
            }
            if (!string.IsNullOrWhiteSpace(viewModel.AlarmValue))
            {
                Queue<string> qu = new Queue<string>();
                qu.Enqueue(viewModel.AlarmValue);
                calFormulaList.Add(new CalFormula { Name = "alarmlight", Value = qu });
            }
            // With no entries at all, a fixed single-entry noformula string is stored, so the
            // column is never left null on create.
            if (calFormulaList.Any())
                content.C_CalFormula = Newtonsoft.Json.JsonConvert.SerializeObject(calFormulaList);
            else
                content.C_CalFormula = "[{'Name':'noformula','Value':['']}]";
            // Both values come from the GUID; an id "abc" gives C_ControlID "ControlIDabc" and
            // C_DevSpotCode "abc".
            content.C_ControlID = "ControlID" + content.C_ID;
            content.C_DevSpotCode = content.C_ID;
            _repository.Create(content);
            // Box rows are written only when this save reports success; a false result throws and
            // no box rows are created.
            bool result = await _repository.SaveAsync();
            if (result)
            {
                if (viewModel.boxCodeList != null && viewModel.boxCodeList.Count > 0)
                {
                    //插入绑定箱号列表
                    foreach (var item in viewModel.boxCodeList)
                    {
                        // One TDEV_DevBox row per listed code, linked to the spot through its
                        // C_DevCode; repeated codes in the list give repeated rows.
                        var devBox = new TDEV_DevBox()
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_BoxCode = item,
                            C_DevStoreCode = content.C_DevCode,
                            C_CreateBy = _claims.ApiUserId.ToString(),
                            D_CreateOn = DateTime.Now,
                            C_Creator = _claims.ApiUserName
                        };
                        _devBoxRepository.Create(devBox);
                    }
                    // All box rows are committed together by a single SaveAsync after the loop.
                    var devBoxResult = await _devBoxRepository.SaveAsync();
                }
            }
            else
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Soft delete: setting C_Status to "0" hides the record from GetAllAsync and the
        /// per-device lookups; its box rows are not touched.
        /// </summary>
        public async Task DeleteAsync(string code)
        {
            // Only the first row with a matching C_ID is used; no match throws.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (null == content)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Removes the row itself rather than changing its status; box rows stored under its device
        /// code are left as they are.
        /// </summary>
        public async Task DeleteDataAsync(string code)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (null == content)
            {
                throw new Exception("没有此数据");
            }

            _repository.Delete(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Loads every row and applies the C_Status "1" filter in memory after the fetch.
        /// </summary>
        public async Task<IEnumerable<TdevWebScadaDevSpotViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            var contentDtoList = _mapper.Map<IEnumerable<TdevWebScadaDevSpotViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());

            return contentDtoList.ToList();
        }

        /// <summary>
        /// Filtering is left entirely to the repository; the entity list is then mapped to view
        /// models.
        /// </summary>
        public async Task<IEnumerable<TdevWebScadaDevSpotViewModel>> GetConditionAsync(TdevWebScadaDevSpotSearchModel searchModel)
        {
            var list = await _repository.GetConditionAsync(searchModel);
            var dtoList = _mapper.Map<List < TDEV_WebScadaDevSpotEndity >, List<TdevWebScadaDevSpotViewModel>>(list?.ToList());
            return dtoList;
        }
        /// <summary>
        /// Returns HTML with one input/label pair per active spot of the device whose C_IsHisTrend
        /// is "1"; only how many such spots there are affects the output.
        /// </summary>
        public async Task<string> GetWebScadaByAsync(string devId)
        {
            var predicate = PredicateBuilder.New<TDEV_WebScadaDevSpot>(true);
            predicate = predicate.And(i => i.C_Status.Equals("1"));
            predicate = predicate.And(i => i.C_DevCode.Equals(devId));
            var items = await _repository.GetByConditionAsync(predicate);
            // The C_IsHisTrend filter runs in memory on the rows already fetched.
            var items2 = items.Where(x => x.C_IsHisTrend == "1").ToList();
            StringBuilder stb = new StringBuilder();
           

            // The loop index alone drives element ids, bindings and vertical position; no field of
            // the spot is read.
            for (int i = 0; i < items2.Count; i++)
            {
                stb.Append(GetRichTextBoxWebScadaById(i));
            }
            return stb.ToString();
        }
        /// <summary>
        /// Vertical position is 820 + index * 100. For index 2 the input sits at top 1020px and the
        /// label at 1030px, with ids RichTextBox2 and Lable2 and bindings device.value2 and
        /// device.name2.
        /// </summary>
        private string GetRichTextBoxWebScadaById(int index)
        {
            int topinit = 820;
            int height = topinit + index * 100;
            string suffix = index.ToString();
           
            // The v-model attribute and the {{...}} placeholder are left for client-side binding,
            // which must supply keys carrying the same index suffix.
            string textBox2 = "<input name='RichTextBox" + suffix + "' type='text' id='RichTextBox" + suffix  + "' v-model='device.value" + suffix 
                + "' style='width:160px;height: 80px;z-index:129;position:absolute;top: " + height + "px;left:761px;font-size:32px; ' /><span id='Lable" + suffix 
                + "' style='width:700px;height: 63px;z-index:126;position:absolute;top: " + (height + 10) 
                + "px;left:0px;font-size:32px;'>{{device.name" + suffix + "}}</span>";
            return textBox2;
        }
        /// <summary>
        /// Names, group names and raw formula strings are built as parallel lists in repository
        /// order; a device with no active spots yields an empty string.
        /// </summary>
        public async Task<string> GetWebScadaDevSpotValue(string devId)
        {
            var predicate = PredicateBuilder.New<TDEV_WebScadaDevSpot>(true);
            predicate = predicate.And(i => i.C_Status.Equals("1"));
            predicate = predicate.And(i => i.C_DevCode.Equals(devId));
            var items = await _repository.GetByConditionAsync(predicate);
            if (!items.Any())
                return string.Empty;
            var names = items.Select(x => x.C_Name).ToList();
            var groupnames = items.Select(x => x.C_GroupName).ToList();
            var calFormula = items.Select(x => x.C_CalFormula).ToList();
             var calFormulaList= new List<List<CalFormula>>();
            // Null formula strings are skipped, so calFormulaList can hold fewer entries than
            // names.
            foreach (var v in calFormula)
            {
                if (v != null)
                    calFormulaList.Add(JsonConvert.DeserializeObject<List<CalFormula>>(v));
            }
            // When nothing was parsed, both formula lists are passed on as null rather than empty;
            // otherwise the raw list is passed with any null strings still in it.
            if (calFormulaList.Count == 0)
            {
                calFormulaList = null;
                calFormula = null;
            }
            // Box number and store code are taken from the first matching spot only.
            string boxno = items.Select(x => x.C_BoxNo).FirstOrDefault();
            string storeCode = items.Select(x => x.C_StoreCode).FirstOrDefault();
            return await FanyiHelper.GetWebScadaDevSpotValue(devId, boxno, storeCode, names, groupnames, calFormula, _services, calFormulaList);
        }
        /// <summary>
        /// Only the device id is passed on; the other two arguments are always null.
        /// </summary>
        public async Task<string> GetWebScadaDevSpotHisData(string devId)
        {
             
            return await FanyiHelper.GetWebScadaDevSpotHisData(devId, null, null);
        }

        /// <summary>
        /// No status check is applied, so a soft-deleted record is still returned by id.
        /// </summary>
        public async Task<TdevWebScadaDevSpotViewModel> GetByIdAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevWebScadaDevSpotViewModel>(content);

            return contentDto;
        }

        /// <summary>
        /// Audit fields are set first, then the update model is mapped onto the loaded entity
        /// before the formulas are rebuilt.
        /// </summary>
        public async Task UpdateAsync(string code, TdevWebScadaDevSpotUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (null == content)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;

            _mapper.Map(updateModel, content);

            List<CalFormula> calFormulaList = new List<CalFormula>();
            if (updateModel.IsCalFormula)
            {
                if (!string.IsNullOrWhiteSpace(updateModel.C_CalFormula))
                {
                    var calsList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<CalFormula>>(updateModel.C_CalFormula);
                    if (calsList != null && calsList.Count > 0)
                    {
                        // Entries named changecolour, minchangecolour or alarmlight are dropped
                        // from the submitted list because they are regenerated from the dedicated
                        // fields below; leaving all three fields blank therefore removes those
                        // entries.
                        foreach (var cel in calsList)
                        {
                            if (cel != null && (cel.Name != "changecolour" && cel.Name != "minchangecolour" && cel.Name != "alarmlight"))
                            {
                                calFormulaList.Add(cel);
                            }
                        }

                    }
                }
            }
            if (!string.IsNullOrWhiteSpace(updateModel.MinValue) || !string.IsNullOrWhiteSpace(updateModel.MaxValue))
            {
                Queue<string> qu = new Queue<string>();
                qu.Enqueue(updateModel.MinValue);
                qu.Enqueue(updateModel.MaxValue);
                calFormulaList.Add(new CalFormula { Name = "changecolour", Value = qu });
            }
            if (!string.IsNullOrWhiteSpace(updateModel.FMinValue) || !string.IsNullOrWhiteSpace(updateModel.FMaxValue))
            {
                Queue<string> qu = new Queue<string>();
                qu.Enqueue(updateModel.FMinValue);
                qu.Enqueue(updateModel.FMaxValue);
                calFormulaList.Add(new CalFormula { Name = "minchangecolour", Value = qu });
            }
            if (!string.IsNullOrWhiteSpace(updateModel.AlarmValue))
            {
                Queue<string> qu = new Queue<string>();
                qu.Enqueue(updateModel.AlarmValue);
                calFormulaList.Add(new CalFormula { Name = "alarmlight", Value = qu });
            }
            // Same placeholder rule as on create when no entries remain.
            if (calFormulaList.Any())
                content.C_CalFormula = Newtonsoft.Json.JsonConvert.SerializeObject(calFormulaList);
            else
                content.C_CalFormula = "[{'Name':'noformula','Value':['']}]";
            content.C_ControlID = "ControlID" + content.C_ID;
            content.C_DevSpotCode = content.C_ID;
            _repository.Update(content);
            bool result = await _repository.SaveAsync();

            if (result)
            {
                #region 先删除已有箱号  然后新增
               // DeleteBYDevStoreCode runs with the device code before any new rows are added;
               // when boxCodeList is null or empty, nothing is added afterwards.
               await _devBoxRepository.DeleteBYDevStoreCode(content.C_DevCode);
                if (updateModel.boxCodeList != null && updateModel.boxCodeList.Count > 0)
                {
                    //插入绑定箱号列表
                    foreach (var item in updateModel.boxCodeList)
                    {
                        var devBox = new TDEV_DevBox()
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_BoxCode = item,
                            C_DevStoreCode = content.C_DevCode,
                            C_CreateBy = _claims.ApiUserId.ToString(),
                            D_CreateOn = DateTime.Now,
                            C_Creator = _claims.ApiUserName
                        };
                        _devBoxRepository.Create(devBox);
                    }
                    var devBoxResult = await _devBoxRepository.SaveAsync();
                }
                #endregion
            }
            else
            {
                throw new Exception("更新失败");
            }

        }

        /// <summary>
        /// Positions are 1-based and follow the order of ids. The index advances before the lookup,
        /// so an unknown id still uses up a position: for ids a, x, b with x missing, a gets 1 and
        /// b gets 3. Each record is saved separately.
        /// </summary>
        public async Task UpdateSortAsync(IEnumerable<string> ids)
        {
            var index = 0;
            foreach (var code in ids)
            {
                ++index;
                var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
                var content = items.FirstOrDefault();
                if (null == content)
                {
                    continue;
                }

                content.I_Sort = index;
                _repository.Update(content);

                bool result = await _repository.SaveAsync();

            }
        }

        /// <summary>
        /// 判断是否已存在
        /// </summary>
        /// <returns></returns>
        public async Task<bool> devBoxIsExist(TdevWebScadaDevSpotIsExist model)
        {
            // A null model gives false; otherwise the result is true when any spot shares
            // C_BoxSpot, C_GroupName and C_BoxNo.
            bool result = false;
            if (model != null)
            {
                var items = await _repository.GetByConditionAsync(C => C.C_BoxSpot == model.C_BoxSpot && C.C_GroupName == model.C_GroupName && C.C_BoxNo == model.C_BoxNo);
                // A non-empty C_ID excludes the record being edited, so it does not count as its
                // own duplicate.
                if (!string.IsNullOrEmpty(model.C_ID))
                {
                    items = items.Where(t => t.C_ID != model.C_ID).ToList();
                }
                // Together with the null check below, this amounts to "at least one matching row".
                if (items.Count() > 0)
                {
                    var content = items.FirstOrDefault();
                    if (null != content)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Passes the search straight to the box repository and returns its view models unchanged.
        /// </summary>
        public async Task<IEnumerable<DevBoxViewModel>> GetdevDevBoxConditionAsync(DevBoxSearchModel searchModel)
        {
            var list = await _devBoxRepository.GetConditionAsync(searchModel);
            return list;
        }

        #region

        /// <summary>
        /// This and the following interface members always throw NotSupportedException, so callers
        /// must not use them through the interface.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevWebScadaDevSpotViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevWebScadaDevSpotViewModel>> GetByConditionAsync(Expression<Func<TdevWebScadaDevSpotViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This overload takes an area update model and always throws, unlike the spot UpdateAsync
        /// above.
        /// </summary>
        public Task UpdateAsync(string code, TpntAreaUpdateModel updateModel)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevWebScadaDevSpotViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel)
        {
            throw new NotSupportedException();
        }

        public Task CreateOneAsync(TdevWebScadaDevSpotViewModel viewModel)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
