/*
 * Reads, creates, updates and deletes report records through the report repository, with
 * AutoMapper converting between view models and the TISP_Report entity. List reads and
 * single-record reads go through the repository's GetWithoutReportData query, which already
 * returns view models. Detail reads instead load the entity by id and deserialize its JSON C_Data
 * column into a view model chosen by I_Type. Each write stages a change on the repository and then
 * calls SaveAsync, turning a false result into an exception.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Newtonsoft.Json;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;

#endregion

namespace Zentato.Inspection.Service
{
    public class ReportService : IReportService
    {
        private readonly IReportRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;

        public ReportService(
            IClaimsAccessor claims,
            IReportRepository repository,
             IMapper mapper
        )
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }


        /// <summary>
        /// 获取报表条件查询
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<ReportViewModel>> GetWithoutReportData(ReportSearchModel searchModel)
        {
            // Returns the repository's view models unchanged; no mapping or filtering happens in
            // this layer, so whatever criteria searchModel carries are applied by the repository.
            var result = await _repository.GetWithoutReportData(searchModel);
            return result;
        }


        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(ReportViewModel viewModel)
        {
            var content = _mapper.Map<TISP_Report>(viewModel);
            // Creation time and status are set after mapping, so any values the view model carries
            // for them are overwritten; a new report always starts with C_Status "1".
            content.D_CreateTime = DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);
            // Create only stages the entity and nothing is written until SaveAsync; a false result
            // from it is reported by throwing rather than by a return value.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 删除一条数据(物理删除)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            // The entity is loaded first because Delete takes the entity, not the id; a missing id
            // fails here before any delete is staged.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此报表");
            }
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }


        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<ReportViewModel> GetByIdAsync(Guid id)
        {
            // Reuses the list query with only Id set, so a single record has the same shape as a
            // list row; the Guid is passed in its string form.
            var searchModel = new ReportSearchModel
            {
                Id = id.ToString()
            };
            var result = await _repository.GetWithoutReportData(searchModel);
            // FirstOrDefault yields null when no row matches, so unlike DeleteAsync and
            // UpdateAsync a missing id returns null instead of throwing.
            var content = result.FirstOrDefault();
            return content;
        }

        /// <summary>
        /// 获取一条数据报表详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<object> GetReportDataByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此报表");
            }

            // I_Type selects the shape of the stored JSON: type 2 holds one acceptance-form
            // object, types 1, 3, 4 and 5 hold collections of their record models, and any other
            // value returns null without reading C_Data. The caller gets an object and must know
            // the type to cast it; for example, type 4 yields an IEnumerable of
            // FireInspectionRecordViewModel.
            switch (content.I_Type)
            {
                case 2:
                    // C_Data is trimmed before parsing, so it must be non-null for every handled
                    // type.
                    return JsonConvert.DeserializeObject<HiddenDangerRectificationAcceptanceFormViewModel>(content.C_Data.Trim());
                case 1:
                    return JsonConvert.DeserializeObject<IEnumerable<FirePreventionWeekRecordViewModel>>(content.C_Data.Trim());
                case 3:
                    return JsonConvert.DeserializeObject<IEnumerable<FireFightingFacilitiesWeekRecordViewModel>>(content.C_Data.Trim());
                case 4:
                    return JsonConvert.DeserializeObject<IEnumerable<FireInspectionRecordViewModel>>(content.C_Data.Trim());
                case 5:
                    return JsonConvert.DeserializeObject<IEnumerable<InspectionWorkOrderModel>>(content.C_Data.Trim());
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取一条数据报表详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<HiddenDangerRectificationAcceptanceFormViewModel> GetHiddenDangerRectificationAcceptanceFormReportDataByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此报表");
            }
            // Deserializes C_Data as an acceptance form whatever I_Type holds, so the result
            // matches GetReportDataByIdAsync only for type 2 reports.
            var firePreventionWeekRecord = JsonConvert.DeserializeObject<HiddenDangerRectificationAcceptanceFormViewModel>(content.C_Data.Trim());
            return firePreventionWeekRecord;
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, ReportUpdateViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此报表");
            }
            // Copies the update model onto the loaded entity in place, using the configured
            // ReportUpdateViewModel-to-TISP_Report mapping, so the entity keeps its key and any
            // members that mapping does not set.
            _mapper.Map(updateModel, content, typeof(ReportUpdateViewModel), typeof(TISP_Report));
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// This interface member is not implemented here; calling it throws NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(ReportViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented; callers get NotSupportedException rather than a result.
        /// </summary>
        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
