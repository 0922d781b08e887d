/*
 * Manages links between a device store and inspection spots, stored as TDEV_DevSpot rows, with
 * AutoMapper converting between view models and entities. Single-row create, update and delete go
 * through the repository's SaveAsync, and a false result from it becomes an exception. Deleting by
 * code and replacing a store's spot list instead run inside a unit-of-work transaction, so the
 * link rows and any related spot change commit or roll back together. Every new row gets a new
 * Guid string id, the caller's ApiUserId from the claims accessor and the local time.
 */
using AutoMapper;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Microsoft.VisualBasic;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Provider;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Repository.Model.Common;
using Zentato.Inspection.Repository.Model.Common.Information;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TdevDevSpotService : ITdevDevSpotService
    {
        private readonly ITdevDevSpotRepository _repository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ITispSpotRepository _tispSpotRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies the ApiUserId that is written to C_CreateBy on every row this service creates.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        public TdevDevSpotService(IClaimsAccessor claims, ITdevDevSpotRepository repository,IUnitOfWork unitOfWork, ITispSpotRepository tispSpotRepository, IMapper mapper)
        {
            _repository = repository;
            _unitOfWork = unitOfWork;
            this._tispSpotRepository = tispSpotRepository;
            this._mapper = mapper;
            this._claims = claims;
        }
        public async Task CreateOneAsync(TdevDevSpotViewModel viewModel)
        {
            TDEV_DevSpot content = _mapper.Map<TDEV_DevSpot>(viewModel);
            // The id is stored as a string, so the code-based lookups below compare C_ID with a
            // string, while GetByIdAsync takes a Guid.
            content.C_ID = Guid.NewGuid().ToString();
            // 创建人
            content.C_CreateBy = _claims.ApiUserId;
            // 时间
            content.D_CreateOn = DateTime.Now;
            // Create only stages the entity, and nothing is written until SaveAsync runs.
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task DeleteAsync(Guid id)
        {
            // A missing row is reported before any delete is staged.
            TDEV_DevSpot content = await _repository.GetByIdAsync(id);
            if (content==null)
            {
                throw new Exception("数据库中没有此数据");
            }
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task DeleteAsync(string code)
        {
            bool result = false;
            try
            {
                // FirstOrDefault takes the first row with this C_ID, and null means there is no
                // row.
                var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
                TDEV_DevSpot content = items.FirstOrDefault();
                if (content == null)
                {
                    throw new Exception("没有此数据");
                }

                // C_SpotCode must parse as a Guid, or the Guid constructor throws FormatException
                // before the transaction opens.
                Guid spotCode = new Guid(content.C_SpotCode);
                TISP_Spot tispSpot = await _tispSpotRepository.GetByIdAsync(spotCode);
                // The status change is made in memory only and is saved through RegisterDirty
                // below.
                tispSpot.C_Status = "0";
                
                _unitOfWork.BeginTransaction();
                // The link deletion and the spot update are registered in one transaction so that
                // they commit together.
                result = await _unitOfWork.RegisterDeleted(content);

                // The spot update is registered only if the delete was registered, and a false
                // result from either step throws.
                if (result)
                {
                    result = await _unitOfWork.RegisterDirty(tispSpot);
                }
                if (!result)
                {
                    throw new Exception("删除失败");
                }
            }
            catch (Exception)
            {
                // Clears result so that the finally block rolls back, then rethrows the original
                // exception unchanged.
                result = false;
                throw;
            }
            finally
            {
                // Commit happens only when both registrations returned true, and every other path
                // rolls back.
                if (result)
                    await _unitOfWork.CommitAsync();
                else
                    _unitOfWork.Rollback();
            }
        }

        public async Task<IEnumerable<TdevDevSpotViewModel>> GetAllAsync()
        {
            IEnumerable<TDEV_DevSpot> pagedList = await _repository.GetAllAsync();
            // The entities are materialised before mapping, and the mapped sequence is
            // materialised again so that the caller gets a concrete list.
            IEnumerable<TdevDevSpotViewModel> contentDtoList = _mapper.Map<IEnumerable<TdevDevSpotViewModel>>(pagedList.ToList());

            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TdevDevSpotViewModel>> GetConditionAsync(TdevDevSpotSearchModel searchModel)
        {
            // Filtering and projection happen in the repository's GetList, which already returns
            // view models, so no mapping is needed here.
            var dtoList = await _repository.GetList(searchModel);

            return dtoList;
        }

        public async Task<TdevDevSpotViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto =_mapper.Map<TdevDevSpotViewModel>(content);

            return contentDto;
        }

        public async Task UpdateAsync(string code, TdevDevSpotUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TDEV_DevSpot content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // Maps onto the existing loaded instance instead of a new entity, so members the
            // mapping does not set keep their stored values.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Replaces the whole spot set of one device store: the store's existing links are deleted,
        /// then one new row is added per spot code, all in one transaction. For example, a store
        /// linked to A and B and updated with [B, C] ends with two fresh rows for B and C, and the
        /// old B row is removed rather than kept.
        /// </summary>
        public async Task UpdateDevSpotAsync(TdevDevSpotsUpdateModel updateModel)
        {
            bool result = false;
            try
            {
                _unitOfWork.BeginTransaction();
                await _repository.DeleteByDevIdAsync(updateModel.C_DevStoreCode);

                IList<TDEV_DevSpot> contentList= new List<TDEV_DevSpot>();
                // A null SpotCodeList leaves the store with no links once the delete has run.
                if (updateModel.SpotCodeList != null)
                {
                    // Each code yields its own row with the same remark, store code and creator;
                    // duplicate codes in the list produce duplicate rows.
                    foreach (var item in updateModel.SpotCodeList)
                    {
                        // 存储数据
                        TDEV_DevSpot devspot = new TDEV_DevSpot();
                        devspot.C_ID = Guid.NewGuid().ToString();
                        devspot.C_Remark = updateModel.C_Remark;
                        devspot.C_SpotCode = item;
                        devspot.C_DevStoreCode = updateModel.C_DevStoreCode;
                        // 创建人
                        devspot.C_CreateBy = _claims.ApiUserId;
                        // 时间
                        devspot.D_CreateOn = DateTime.Now;
                        contentList.Add(devspot);
                    }
                    result = await _repository.CreateRangeAsync(contentList) > 0;
                }
                // Commit runs whether or not any rows were added, so the delete alone is saved
                // when the list is null.
                await _unitOfWork.CommitAsync();
            }
            catch (Exception)
            {
                // Any failure, including one in the delete or the commit, is rolled back and
                // replaced by a new exception, so the caller sees only its message.
                _unitOfWork.Rollback();
                throw new Exception("创建失败");
            }
            finally
            {}
        }




        #region 忽略
        public Task<int> UpdateOneAsync(TdevDevSpotViewModel viewModel, params string[] fields)
        {
            throw new NotImplementedException();
        }


        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TdevDevSpotViewModel>> GetByConditionAsync(Expression<Func<TdevDevSpotViewModel, bool>> expression)
        {
            throw new NotImplementedException();
        }

        public Task UpdateAsync(string code, TpntAreaUpdateModel updateModel)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TdevDevSpotViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel)
        {
            throw new NotImplementedException();
        }
        #endregion

    }
}
