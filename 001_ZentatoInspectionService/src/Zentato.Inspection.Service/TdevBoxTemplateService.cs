/*
 * Manages gateway template records: creation with a fresh GUID that is also encoded into a QR
 * code, soft deletion by setting status "0", editing and lookup. Writes call the repository's
 * Create or Update and then SaveAsync, and a false save result becomes an exception. The search
 * builds a LinqKit predicate from the search model and hides soft-deleted rows unless a status is
 * asked for. It returns one page sorted by I_Sort and writes the total count back onto the search
 * model.
 */
using AutoMapper;
using Zentato.Core.Common;
using Zentato.Inspection.Common;
using Zentato.Inspection.Common.Enums;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using System.Linq.Expressions;
using Zentato.Inspection.Common.QR;
using System.ComponentModel.Design;
using System.IO;
using System.Xml.Schema;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 网关模板配置表
    /// </summary>
    public class TdevBoxTemplateService : ITdevBoxTemplateService
    {
        /// <summary>
        /// Template repository, used for lookups, paging and single-entity writes.
        /// </summary>
        private readonly ITdevBoxTemplateRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        private readonly ITmtnDevOpsRecordRepository _tmtnDevOpsRecordRepository;
        public TdevBoxTemplateService(ITmtnDevOpsRecordRepository tmtnDevOpsRecordRepository, IClaimsAccessor claims, InspectionDbContext sqlDBContext, ITdevBoxTemplateRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
            _tmtnDevOpsRecordRepository = tmtnDevOpsRecordRepository;
        }

        /// <summary>
        /// 信息添加
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TdevBoxTemplateViewModel viewModel)
        {
            // Templates have no uniqueness check before creation; the new ID is both the key and
            // the QR content.
            string id = Guid.NewGuid().ToString();
            string path = QRCoderHelper.RenderQrCode(id, eccLevel: "M", logoLinsence: _claims.Linsence, width: 500, height: 500);

            var content = _mapper.Map<TDEV_BoxTemplate>(viewModel);
            content.C_ID = id;
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // Status "1" is active; the search shows every status other than "0" by default.
            content.C_Status = "1";
            content.C_QRCode = path;


            _repository.Create(content);

            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 撤销删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task DeleteAsync(string id)
        {
            // Soft delete: the row remains, with status "0" and the deleting user in the update
            // stamps.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task UpdateAsync(string code, TdevBoxTemplateUpdateModel updateModel)
        {
            // Takes the first row whose C_ID matches; a missing row throws before any field is
            // changed.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TDEV_BoxTemplate? content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            // The editor is the API user when there is no license claim, otherwise a fixed GUID.
            content.C_LastUpdatedBy = _claims.Linsence==null? _claims.ApiUserId: Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
            content.D_LastUpdatedOn = DateTime.Now;

            // The update model is mapped in place onto the loaded entity, after the update stamps
            // are set.
            _mapper.Map(updateModel, content, typeof(TdevBoxTemplateUpdateModel), typeof(TDEV_BoxTemplate));
            _repository.Update(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TdevBoxTemplateViewModel>> GetConditionAsync(TdevBoxTemplateSearchModel searchModel)
        {

            // Starting from an always-true predicate lets each And narrow it; with no filters set,
            // the query matches every row not in status "0".
            ExpressionStarter<TDEV_BoxTemplate> predicate = PredicateBuilder.New<TDEV_BoxTemplate>(true);

            // Example: C_Status "0" returns only deleted templates, while an empty or null status
            // returns all the others.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            else
                predicate = predicate.And(i => !i.C_Status.Equals("0"));

            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));

            // The name filter is a substring match, so "A" matches both "Gate A" and "Alpha".
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));


            // Paging flag, page index and page size come from the search model, and rows are
            // ordered by the I_Sort column.
            var list = await _repository.GetPageAsync(predicate, "I_Sort", (bool)searchModel.IsPagination, (int)searchModel.PageIndex, (int)searchModel.PageSize, true);

            // The total count comes back through the search model, not the return value, so
            // callers read it from the object they passed in.
            searchModel.TotalCount = list.Totals;
            List<TdevBoxTemplateViewModel> dtoList = _mapper.Map<List<TDEV_BoxTemplate>, List<TdevBoxTemplateViewModel>>(list.Rows);
            return dtoList;
        }

        public async Task<TdevBoxTemplateViewModel> GetByIdAsync(string id)
        {
            // No existence check here, unlike update and delete; the repository result goes
            // straight to the mapper.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevBoxTemplateViewModel>(content);
            return contentDto;
        }

        public Task<int> UpdateOneAsync(TdevBoxTemplateViewModel viewModel, params string[] fields)
        {
            // Not offered by this service; callers get NotSupportedException.
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            // Not offered by this service; callers get NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
