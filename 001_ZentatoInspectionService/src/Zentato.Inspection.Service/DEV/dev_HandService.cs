/*
 * Manages TDEV_Hand records: creating them with a generated QR code, soft-deleting, updating and
 * searching. Creation sets C_Status to "1" and deletion sets it to "0", and both write creator or
 * updater audit fields from the claims accessor. Updates load the entity, stamp audit fields and
 * let AutoMapper copy the update model onto it. GetConditionAsync and GetConditionByIdAsync both
 * search through the repository's GetConditionAsync, the second with only an id filter. Each write
 * ends with SaveAsync and turns a false result into an exception.
 */
using AutoMapper;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Core.Common;
using Zentato.Inspection.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository.DEV.Interface;
using Zentato.Inspection.Service.DEV.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.DEV
{

    /// <summary>
    ///  Service
    /// </summary>
    public class dev_HandService : IDev_HandService
    {
        private readonly Idev_HandRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        public dev_HandService(IClaimsAccessor claims,
            InspectionDbContext sqlDBContext,
            Idev_HandRepository repository,
            IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public async Task CreateOneAsync(Model.ViewModel.DEV.dev_HandModel viewModel)
        {
            // The same Guid becomes both the primary key and the QR code content, so the encoded
            // text equals the record id.
            Guid id = Guid.NewGuid();
            var content = _mapper.Map<Model.Entities.TDEV_Hand>(viewModel);
            content.C_ID = id;
            // The helper receives the id text, "M", the Linsence value from the claims and a 500
            // by 500 size. The string it returns is stored as C_QRCode.
            string path = QRCoderHelper.RenderQrCode(id.ToString(), "M", _claims.Linsence, 500, 500);
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = System.DateTime.Now;
            content.C_QRCode = path;
            // New records start with status "1", and DeleteAsync later sets it to "0".
            content.C_Status = "1";
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = System.DateTime.Now;
            // Deletion only changes C_Status to "0" and stamps the updater, so the row stays in
            // the table.
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task UpdateAsync(Guid code, dev_HandModel updateModel)
        {
            // The record is looked up by a condition on C_ID. The first match is used, and no
            // match raises an exception.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();

            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // When the claims carry no Linsence value, the API user id is recorded as the updater.
            // Otherwise a fixed Guid is written instead.
            content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
            content.D_LastUpdatedOn = System.DateTime.Now;

            // Mapping runs after the audit stamps and writes into the loaded entity in place
            // rather than creating a new object, so the tracked instance is what gets updated.
            _mapper.Map(updateModel, content, typeof(dev_HandModel), typeof(TDEV_Hand));
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public async Task<IEnumerable<Model.ViewModel.DEV.devHandViewModel>> GetConditionAsync(Model.ViewModel.DEV.TdevHandSearchModel searchModel)
        {
            var dtoList = await _repository.GetConditionAsync(searchModel);
            return dtoList;
        }

        public async Task<Model.ViewModel.DEV.devHandViewModel> GetConditionByIdAsync(Guid code)
        {
            var searchModel = new TdevHandSearchModel();
            searchModel.C_ID = code;
            // Paging is switched off so the id filter alone decides the result. FirstOrDefault
            // yields null when no record matches.
            searchModel.IsPagination = false;
            var items = await _repository.GetConditionAsync(searchModel);
            var content = items.FirstOrDefault();
            return content;
        }

        public Task<dev_HandModel> GetByIdAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public Task<int> UpdateOneAsync(dev_HandModel viewModel, params string[] fields)
        {
            throw new NotImplementedException();
        }
    }
}
