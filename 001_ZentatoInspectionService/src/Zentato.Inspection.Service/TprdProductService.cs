/*
 * Handles product operations. Creation first checks that the QR code is unused, then inserts the
 * product, and when requested a linked device row, inside one unit-of-work transaction. Most query
 * methods forward to repository methods that already return view models; GetAllAsync,
 * GetConditionAsync and GetByIdAsync map entities with AutoMapper instead. Unlike the SKU service,
 * deletion calls the repository's Delete rather than changing a status, and the list queries apply
 * no status filter. The two count methods look at one store's products whose I_Status is 1 or 2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using System.Linq.Expressions;
using LinqKit;
using System;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Common.Exceptions;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Service
{
    public class TprdProductService : ITprdProductService
    {
        private readonly ITprdProductRepository _repository;

        private readonly IMapper _mapper;

        private readonly IClaimsAccessor _claims;

        /// <summary>
        /// Only CreateOneAsync uses the unit of work, to group the product and device inserts. The
        /// other writes go through the repository's SaveAsync.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public TprdProductService(
            IClaimsAccessor claims,
            IUnitOfWork unitOfWork,
            ITprdProductRepository repository,
            IMapper mapper
            )
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _unitOfWork = unitOfWork;
        }

        public async Task CreateOneAsync(TprdProductViewModel viewModel)
        {
            // The uniqueness check reuses GetConditionAsync. The QR filter is added only when the
            // view model's code is non-empty, and the temporary search model is the one that
            // receives the total count.
            IEnumerable<TprdProductViewModel> product = await GetConditionAsync(
                  new TprdProductSearchModel { C_QRCode = viewModel.C_QRCode });

            if (product.FirstOrDefault() != null)
            {
                throw new Exception("二维码已被使用");
            }
            TPRD_Product content = _mapper.Map<TPRD_Product>(viewModel);
            // The Guid is assigned before registration because the optional device row below
            // stores it as C_ProductCode.
            content.C_Code = Guid.NewGuid();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = System.DateTime.Now;
            content.I_Status = 1;

            bool bResult = false;

            try
            {
                _unitOfWork.BeginTransaction();
                bResult = await _unitOfWork.RegisterNew(content);
                if (viewModel.IsDevice)
                {
                    TDEV_Device device = new TDEV_Device
                    {
                        C_Code = Guid.NewGuid().ToString(),
                        C_Name = viewModel.DeviceName,
                        C_ProductCode = content.C_Code,
                        C_MachineCode = viewModel.DeviceMachineCode,
                        C_Remark = viewModel.DeviceRemark,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = System.DateTime.Now,
                        C_Status = viewModel.DeviceStatus
                    };
                    // The registration results are chained through bResult. Because &&
                    // short-circuits, the device is never registered once the product registration
                    // has returned false.
                    bResult = bResult && await _unitOfWork.RegisterNew(device);
                }
                // Commit runs only when every registration succeeded. Otherwise the exception
                // thrown here is caught below, so the transaction is rolled back before the error
                // leaves the method.
                if (bResult)
                    await _unitOfWork.CommitAsync();
                else throw new Exception("创建失败");
            }
            catch
            {
                // Every failure in the try block, including the exception thrown above and a
                // commit that throws, is rolled back. The bare throw then rethrows the original
                // exception with its stack trace intact.
                _unitOfWork.Rollback();
                throw;
            }
        }

        public async Task<TprdProductViewModel> GetProductByQRCodeAsync(string QRCode, string storeCode)
        {
            return await _repository.GetProductByQRCodeAsync(QRCode, storeCode);
        }

        public async Task<IEnumerable<AllProductWithDevViewModel>> GetProductWithDataByAsync(TprdProductWithDataSearchModel searchModel)
        {
            return await _repository.GetProductWithDataByAsync(searchModel);
        }
        public async Task<IEnumerable<TprdDeviceByAreaViewModel>> GetDeviceByAreaCode(TprdDeviceByAreaSearchModel searchModel)
        {
            // The repository call is synchronous; Task.FromResult only wraps its result to fit the
            // async signature.
            IEnumerable<TprdDeviceByAreaViewModel> result = _repository.GetDeviceByAreaCode(searchModel);
            return await Task.FromResult(result);
        }

        public async Task DeleteAsync(Guid id)
        {
            // A missing id throws before any field is touched. Otherwise removal goes through the
            // repository's Delete followed by SaveAsync.
            TPRD_Product content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _repository.Delete(content);

            bool result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("删除失败");
            }

        }

        public async Task<IEnumerable<TprdProductViewModel>> GetAllAsync()
        {
            // 执行查询
            IEnumerable<TPRD_Product> pagedList = await _repository.GetAllAsync();
            IEnumerable<TprdProductViewModel> contentDtoList = _mapper.Map<IEnumerable<TprdProductViewModel>>(pagedList.ToList());
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TprdProductViewModel>> GetConditionAsync(TprdProductSearchModel searchModel)
        {
            // The predicate starts as always-true, so a search model with no criteria returns
            // every product, subject to its paging settings.
            ExpressionStarter<TPRD_Product> predicate = PredicateBuilder.New<TPRD_Product>(true);

            if (!string.IsNullOrEmpty(searchModel.C_QRCode))
                predicate = predicate.And(i => i.C_QRCode.Equals(searchModel.C_QRCode));
            if (!string.IsNullOrEmpty(searchModel.C_SpotCode))
                predicate = predicate.And(i => i.C_SpotCode.ToString().Equals(searchModel.C_SpotCode));
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
                predicate = predicate.And(i => i.C_AreaCode.Equals(searchModel.C_AreaCode));
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
                predicate = predicate.And(i => i.C_StoreCode.Equals(searchModel.C_StoreCode));
            if (!string.IsNullOrEmpty(searchModel.C_DeviceCode))
                predicate = predicate.And(i => i.C_DeviceCode.Equals(searchModel.C_DeviceCode));

            // FilterCode excludes the product whose C_Code string equals it, rather than selecting
            // that product.
            if (!string.IsNullOrEmpty(searchModel.FilterCode))
                predicate = predicate.And(i => i.C_Code.ToString() != searchModel.FilterCode);

            // 设置排序
            string sorting = "-D_CreateOn";//默认排序字段

            PageData<TPRD_Product> list = await this._repository.GetPageAsync(predicate, sorting,
                searchModel.IsPagination,
                searchModel.PageIndex, searchModel.PageSize);

            // As in the SKU service, the total is returned through the caller's search model.
            searchModel.TotalCount = list.Totals;

            List<TprdProductViewModel> dtoList = _mapper.Map<List<TPRD_Product>, List<TprdProductViewModel>>(list.Rows);


            return dtoList;
        }

        public async Task<int> GetDeviceCountByAsync(string storeCode)
        {
            // Counts the store's products whose I_Status is 1 or 2. A new product gets status 1 in
            // CreateOneAsync, so it is counted at once.
            Expression<Func<TPRD_Product, bool>> ex = (i => (i.I_Status == 2 || i.I_Status == 1) && i.C_StoreCode == storeCode);
            var items = await _repository.GetByConditionAsync(ex);
            return items.Count();
        }
        public async Task<int> GetAlertDeviceCountByAsync(string storeCode)
        {
            // Uses the same filter as GetDeviceCountByAsync plus I_IsAlarm == 0, so for one store
            // this count is never larger than that one.
            Expression<Func<TPRD_Product, bool>> ex = (i => (i.I_Status == 2 || i.I_Status == 1) && i.I_IsAlarm == 0 && i.C_StoreCode == storeCode);
            var items = await _repository.GetByConditionAsync(ex);
            return items.Count();
        }

        public async Task<IEnumerable<TprdProductViewModel>> GetAlertProductsByAsync(string storeCode)
        {
            return await _repository.GetAlertProductsByAsync(storeCode);
        }

        public async Task<IEnumerable<TprdProductViewModel>> GetValiDateProductsByAsync(string storeCode)
        {
            return await _repository.GetValiDateProductsByAsync(storeCode);
        }
        public async Task<TprdProductViewModel> GetAlertProductByCodeAsync(Guid code)
        {
            return await _repository.GetAlertProductByCodeAsync(code);
        }

        public async Task<TprdProductViewModel> GetValiDateProductByCodeAsync(Guid code)
        {
            return await _repository.GetValiDateProductByCodeAsync(code);
        }

        public async Task<TprdProductViewModel> GetByIdAsync(Guid id)
        {
            // Unlike UpdateAsync and DeleteAsync, this method has no null check; the result of a
            // missing id is whatever the mapper returns for a null source.
            TPRD_Product content = await _repository.GetByIdAsync(id);

            TprdProductViewModel contentDto = _mapper.Map<TprdProductViewModel>(content);

            return contentDto;
        }

        public async Task UpdateAsync(Guid id, TprdProductUpdateModel updateModel)
        {
            TPRD_Product content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;

            // The audit stamps are set before the map, so any value the mapping configuration
            // writes to those properties wins.
            _mapper.Map(updateModel, content, typeof(TprdProductUpdateModel), typeof(TPRD_Product));

            _repository.Update(content);

            bool result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Calling this interface member, or either of the two below, always throws
        /// NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TprdProductViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TprdProductViewModel>> GetByConditionAsync(Expression<Func<TprdProductViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
