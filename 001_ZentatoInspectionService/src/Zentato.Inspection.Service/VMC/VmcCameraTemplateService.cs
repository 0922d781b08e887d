/*
 * Handles create, read, update, disable and delete for camera templates through one repository.
 * Creating a template assigns a GUID id, renders a QR code from that id, stamps the creator and
 * creation time, and sets status "1". Templates can be removed in two ways: DeleteAsync removes
 * the row, while ForbiddenAsync keeps it and sets status "0". Both list queries and the
 * single-item lookup go through the repository's GetConditionAsync. Every write throws when
 * SaveAsync reports failure, and UpdateOneAsync and IsExistAsync always throw
 * NotSupportedException.
 */
using AutoMapper;
using Zentato.Core.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.TAIC;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Repository.TAIC.Interface;
using Zentato.Inspection.Repository.VMC.Interface;
using Zentato.Inspection.Service.VMC.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.VMC
{
    /// <summary>
    /// 监控摄像头模板服务
    /// </summary>
    public class VmcCameraTemplateService : IVmcCameraTemplateService
    {
        private readonly IVmcCameraTemplateRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        public VmcCameraTemplateService(IClaimsAccessor claims, InspectionDbContext sqlDBContext, IVmcCameraTemplateRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<VmcCameraTemplateViewModel>> GetConditionAsync(VmcCameraTemplateSearch searchModel)
        {
            // The repository's result is returned unchanged, and searchModel alone decides its
            // filtering and paging.
            var list = await _repository.GetConditionAsync(searchModel);
            return list;
        }

        public async Task CreateOneAsync(VmcCameraTemplateViewModel viewModel)
        {
            TVMC_CameraTemplate content = _mapper.Map<TVMC_CameraTemplate>(viewModel);
            // The id has to be assigned first because the QR code is rendered from C_ID.
            content.C_ID = Guid.NewGuid().ToString();
            string path = QRCoderHelper.RenderQrCode(content.C_ID, "M", _claims.Linsence, 500, 500);
            content.C_QRCode = path;
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.D_CreateOn = DateTime.Now;
            // Status is a string: "1" here for a new template, and "0" after ForbiddenAsync.
            content.C_Status = "1";
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task DeleteAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // This is a hard delete that removes the row, unlike ForbiddenAsync.
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        public async Task ForbiddenAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = DateTime.Now;
            // Disabling keeps the row and stamps who made the change and when.
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("禁用失败");
            }
        }

        public async Task<VmcCameraTemplateViewModel> GetByIdAsync(string id)
        {
            // Turning pagination off keeps the C_ID filter from being cut down to a page window.
            var searchModel = new VmcCameraTemplateSearch
            {
                IsPagination = false,
                C_ID = id
            };
            var list = await _repository.GetConditionAsync(searchModel);
            // Returns the first match, or null when nothing matches or the repository returns
            // null.
            return list?.FirstOrDefault();
        }

        public async Task UpdateAsync(VmcCameraTemplateViewModel viewModel, string Id)
        {
            var content = await _repository.GetByIdAsync(Id);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // Maps the view model onto the loaded entity so the repository updates the existing
            // row.
            _mapper.Map(viewModel, content);
            content.C_LastUpdatedBy = (_claims.Linsence) == null ? _claims.ApiUserId.ToString() : "6e864cbc-5252-11ec-8681-fa163e02b3e4";
            content.D_LastUpdatedOn = DateTime.Now;

            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public Task<int> UpdateOneAsync(VmcCameraTemplateViewModel viewModel, params string[] fields)
        {
            // Any call throws NotSupportedException, whatever arguments are passed.
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
