/*
 * Manages device template records. It maps view models to TDEV_DeviceTemplate entities via
 * AutoMapper, stamps audit fields from the claims accessor, and persists through the repository,
 * throwing when SaveAsync returns false. Each template carries a QR code value from
 * QRCoderHelper.RenderQrCode, built from the record's ID and _claims.Linsence. Creation stores
 * that value unless the caller supplied one, and GetDevTemplateQRCodeAsync renders it again and
 * saves it for an existing record. Deletes are soft, setting C_Status to "0", and GetAllAsync
 * returns only status "1" rows. The repository also supplies the template tree, and three
 * interface members throw NotSupportedException.
 */
using AutoMapper;
using LinqKit;
using Zentato.Core.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Holds no state beyond the injected claims accessor, repository and mapper, shared by all
    /// methods.
    /// </summary>
    public class TdevDeviceTemplateService : ITdevDeviceTemplateService
    {
        private readonly ITdevDeviceTemplateRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TdevDeviceTemplateService(IClaimsAccessor claims, ITdevDeviceTemplateRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>创建</summary>
        public async Task CreateOneAsync(TdevDeviceTemplateViewModel viewModel)
        {
            // The ID is generated before mapping because the QR code is rendered from it, so the
            // stored C_ID and the encoded value are the same string.
            string id = Guid.NewGuid().ToString();
            // Rendering runs on every create, even when the view model already carries a C_QRCode
            // that is then kept.
            var path=QRCoderHelper.RenderQrCode(id,"M",_claims.Linsence, 500, 500);
            var content = _mapper.Map<TDEV_DeviceTemplate>(viewModel);
            content.C_ID = id;
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";
            // A caller-supplied QR value takes precedence; null, empty or whitespace-only values
            // count as absent and are replaced by the rendered path.
            if (string.IsNullOrWhiteSpace(content.C_QRCode))
                content.C_QRCode = path;
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (result == false)
            {
                throw new Exception("创建失败");
            }
        }
        
        
        /// <summary>
        /// 生成设备二维码
        /// </summary>
        public async Task<string> GetDevTemplateQRCodeAsync(string devId)
        {
            // Rendering happens before the lookup, so it runs even when the ID then turns out not
            // to exist.
            var path = QRCoderHelper.RenderQrCode(devId, "M",_claims.Linsence, 500, 500);
            // Guid.Parse throws FormatException when devId is not a GUID string, before the
            // repository is queried.
            var content = await _repository.GetByIdAsync(Guid.Parse(devId));
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_QRCode = path;
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (result == false)
            {
                throw new Exception("更新失败");
            }
            // path is already a string, so Task.FromResult only wraps it; the awaited value is the
            // same path that was saved.
            return await Task.FromResult(path);
        }

        /// <summary>
        /// 删除设备模板信息
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Soft delete: the row is kept with status "0", hiding it from GetAllAsync only.
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (result == false)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 删除设备模板信息
        /// </summary>
        public async Task DeleteAsync(string code)
        {
            // Matches the C_ID text; if several rows match, only the first returned is marked
            // deleted.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (result == false)
            {
                throw new Exception("删除失败");
            }
        }      
        /// <summary>
        /// 查询所有的设备模板
        /// </summary>
        public async Task<IEnumerable<TdevDeviceTemplateViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // The whole table is loaded and then filtered in memory; rows with statuses "1", "0",
            // "1" yield two view models.
            var contentDtoList = _mapper.Map<IEnumerable<TdevDeviceTemplateViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

       

        /// <summary>
        /// 根据查询条件返回设备模板列表
        /// </summary>
        public async Task<IEnumerable<TdevDeviceTemplateViewModel>> GetConditionAsync(TdevDeviceTemplateSearchModel searchModel)
        {
            //定义查询条件
            var predicate = PredicateBuilder.New<TDEV_DeviceTemplate>(true);   //全部表达式
            // Starting from a true predicate, each non-empty field ANDs one more condition, so an
            // empty search model matches every row, soft-deleted ones included.
            if (!string.IsNullOrEmpty(searchModel.C_Status)) //筛选状态
                predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            if (!string.IsNullOrEmpty(searchModel.C_Category)) //筛选类别
                predicate = predicate.And(i => i.C_Category.Equals(searchModel.C_Category));
            // An exact match against the stored value, such as the path saved at creation.
            if (!string.IsNullOrEmpty(searchModel.C_QRCode)) //筛选二维码
                predicate = predicate.And(i => i.C_QRCode.Equals(searchModel.C_QRCode));
            if (!string.IsNullOrEmpty(searchModel.C_MachineCode)) //筛选机器码
                predicate = predicate.And(i => i.C_MachineCode.Equals(searchModel.C_MachineCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID)) //筛选ID
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            if (!string.IsNullOrEmpty(searchModel.C_Name)) //筛选名称
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            //分页查询数据结果集
            var list = await _repository.GetPageAsync(predicate, "-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize); 

            // The total count goes back onto the caller's search model; the rows arrive in the
            // order named by the "-D_CreateOn" string passed to the repository.
            searchModel.TotalCount = list.Totals; //记录总条数
            var dtoList = _mapper.Map<List<TDEV_DeviceTemplate>, List<TdevDeviceTemplateViewModel>>(list.Rows);
            return dtoList;
        }

        /// <summary>
        /// 根据Id返回设备模板数据
        /// </summary>
        public async Task<TdevDeviceTemplateViewModel> GetByIdAsync(Guid id)
        {
            //在数据库中查询对应数据
            var content = await _repository.GetByIdAsync(id);
            //实体类映射
            var contentDto = _mapper.Map<TdevDeviceTemplateViewModel>(content);
            // There is no existence or status check, so soft-deleted rows are returned too, and a
            // missing row goes straight to the mapper.
            return contentDto;
        }

        /// <summary>
        /// 更新设备模板信息
        /// </summary>
        public async Task UpdateAsync(string code, TdevDeviceTemplateUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            //实体类映射
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Copies the update model onto the loaded entity in place, after the audit stamps are
            // set.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (result == false)
            {
                throw new Exception("更新失败");
            }
        }
        /// <summary>
        /// 查询结构树
        /// </summary>
        public async Task<IEnumerable<TdevDeviceTemplateTree>> GetDeviceTemplateTreeAsync()
        {
            // The tree is built entirely in the repository and returned unchanged, with no mapping
            // or status filtering here.
            var tree = await _repository.GetDeviceTemplateTreeAsync();
            return tree;

        }

        /// <summary>
        /// This and the next two interface members are not implemented and always throw
        /// NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevDeviceTemplateViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevDeviceTemplateViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TdevDeviceTemplateViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
