/*
 * Stores security check record items and the image paths attached to them. Each create path writes
 * an item and commits it with SaveAsync. It then adds one TISP_SecurityImage per file path, linked
 * through the item's C_ID, and commits after each image; a false save result throws. The single
 * create builds the entity through an intermediate view model and AutoMapper, while the batch
 * create fills the entity directly and assigns a new Guid. Reads return repository results
 * unchanged or map a single entity, and CreateOneAsync reuses the single create path.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TsecRecordItemService: ITsecRecordItemService
    {
        private readonly ITsecRecordItemRepository _repository;
        /// <summary>
        /// Creates the image rows, but their commits still go through _repository.SaveAsync.
        /// </summary>
        private readonly ITsecRecordImageRepository _tsecRecordImageRepository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TsecRecordItemService(IClaimsAccessor claims, ITsecRecordItemRepository repository, ITsecRecordImageRepository tispRecordImageRepository, IMapper mapper)
        {
            _repository = repository;
            _tsecRecordImageRepository = tispRecordImageRepository;
            _mapper = mapper;
            _claims = claims;
        }
        /// <summary>
        /// 创建安检记录项次内容
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public async Task CreateSecurityRecordItemAsync(TsecRecordItemCreateViewModel item)
        {
            // The create model is copied into a TsecRecordItemViewModel so AutoMapper can build
            // the TISP_SecurityItem from it; FilePaths is not carried over and is handled
            // separately below.
            var tsecRecord = new TsecRecordItemViewModel();
            tsecRecord.C_RecordItemCode = item.C_RecordItemCode;
            tsecRecord.C_SecurityContent = item.C_SecurityContent;
            tsecRecord.C_Remark = item.C_Remark;
            tsecRecord.C_Status = item.C_Status;
            var recordItem = _mapper.Map<TISP_SecurityItem>(tsecRecord);
            recordItem.C_CreateBy = _claims.ApiUserId;
            recordItem.D_CreateOn = DateTime.Now;
            _repository.Create(recordItem);
            // The item is committed before any image is added, and each image refers to
            // recordItem.C_ID; if this save fails, no image is written.
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
            // The null check comes first, so a missing FilePaths skips the image step instead of
            // throwing. With paths [a, b], two image rows are created, each followed by its own
            // SaveAsync.
            if (item.FilePaths != null && item.FilePaths.Count() > 0)
            {
                foreach (var imgPath in item.FilePaths)
                {
                    await _tsecRecordImageRepository.CreateOneAsync(new TISP_SecurityImage
                    {
                        C_SecurityRecordCode = recordItem.C_ID,
                        C_ImageUrl = imgPath,
                        C_Status = "1"
                    });
                    bool resultItemImage = await _repository.SaveAsync();
                    if (!resultItemImage)
                    {
                        throw new Exception("创建失败");
                    }
                }
            }
        }
        /// <summary>
        /// 批量创建安检记录项次内容
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public async Task CreateSecurityRecordItemsAsync(IEnumerable<TsecRecordItemCreateViewModel> items)
        {
            // Each item and its images are written and committed before the next item starts, so a
            // failure part way through throws after the saves for earlier items have already run.
            // An empty items collection does nothing.
            foreach (var item in items)
            {
                var recordItem = new TISP_SecurityItem();
                // C_ID is assigned here so the image rows below have a known key to reference.
                recordItem.C_ID = Guid.NewGuid();
                recordItem.C_RecordItemCode = item.C_RecordItemCode;
                recordItem.C_SecurityContent = item.C_SecurityContent;
                recordItem.C_Remark = item.C_Remark;
                recordItem.C_Status = item.C_Status;
                recordItem.C_CreateBy = _claims.ApiUserId;
                recordItem.D_CreateOn = DateTime.Now;
                await _repository.CreateOneAsync(recordItem);
                bool result = await _repository.SaveAsync();
                if (!result)
                {
                    throw new Exception("创建失败");
                }
                if (item.FilePaths != null && item.FilePaths.Count() > 0)
                {
                    foreach (var imgPath in item.FilePaths)
                    {
                        await _tsecRecordImageRepository.CreateOneAsync(new TISP_SecurityImage
                        {
                            C_SecurityRecordCode = recordItem.C_ID,
                            C_ImageUrl = imgPath,
                            C_Status = "1"
                        });
                        bool resultItemImage = await _repository.SaveAsync();
                        if (!resultItemImage)
                        {
                            throw new Exception("创建失败");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 根据上级ID查找安检记录子项列表
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TsecRecordItemWithImagesViewModel>> GetSecurityRecordItemByIdAsync(Guid recordId)
        {
        // The repository result is passed through unchanged.
        var result = await _repository.GetSecurityRecordItemByIdAsync(recordId);
        return result;
        }
        /// <summary>
        /// 根据检查记录获取检查项记录列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TsecRecordItemDetailViewModel>> GetSecurityRecordItemsAsync(TsecRecordItemsSearchModel searchModel)
        {
            var result =  await _repository.GetSecurityRecordItemsAsync(searchModel);
            return result;
        }

        /// <summary>
        /// Adapts the generic create contract to CreateSecurityRecordItemAsync. No file paths are
        /// copied from the view model, so only the item itself goes through the save step.
        /// </summary>
        public Task CreateOneAsync(TsecRecordItemViewModel viewModel) => CreateSecurityRecordItemAsync(new TsecRecordItemCreateViewModel
        {
            C_RecordItemCode = viewModel.C_RecordItemCode, C_SecurityContent = viewModel.C_SecurityContent, C_Remark = viewModel.C_Remark, C_Status = viewModel.C_Status
        });

        /// <summary>
        /// 根据Id获取
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TsecRecordItemViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            // There is no not-found check; whatever AutoMapper yields for a missing entity is
            // returned.
            return _mapper.Map<TsecRecordItemViewModel>(content);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            // A missing id throws before anything is deleted. This method does not touch any image
            // rows that reference the item.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此安检记录项");
            }
            _repository.Delete(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// This method and IsExistAsync both throw NotSupportedException when called.
        /// </summary>
        public Task<int> UpdateOneAsync(TsecRecordItemViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
