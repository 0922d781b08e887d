/*
 * Manages AI box templates, AI boxes, the bindings between boxes and cameras, and box migration
 * records, each through its own repository. Creates give the entity a new GUID id, render a QR
 * code from that id, store the returned path and stamp the creator from the claims accessor.
 * Deleting a template or box is a soft delete: status becomes 0, the last-updated fields are
 * stamped and the row stays. Updates load the entity by id, map the incoming model onto it and
 * save, throwing when the id is not found. Camera bindings are edited directly through the box
 * repository's DbContext and committed by that repository's SaveAsync.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Zentato.Core.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.TAIC.Interface;
using Zentato.Inspection.Service.TAIC.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.TAIC
{
    /// <summary>
    /// 模板规则配置
    /// </summary>
    public class TaicAIBoxTemplateService : ITaicAIBoxTemplateService
    {
        private readonly ITaicAIBoxTemplateRepository _taicAIBoxTemplateRepository;
        private readonly ITaicAIBoxRepository _taicAIBoxRepository;
        private readonly ITaicAIBoxMigrateRepository _taicAIBoxMigrateRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies the current user's id and name for audit fields, and the Linsence value passed
        /// to every QR rendering call.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        public TaicAIBoxTemplateService(ITaicAIBoxTemplateRepository taicAIBoxTemplateRepository, IMapper mapper, IClaimsAccessor claims, ITaicAIBoxRepository taicAIBoxRepository, ITaicAIBoxMigrateRepository taicAIBoxMigrateRepository)
        {
            _taicAIBoxTemplateRepository = taicAIBoxTemplateRepository;
            _mapper = mapper;
            _claims = claims;
            _taicAIBoxRepository = taicAIBoxRepository;
            _taicAIBoxMigrateRepository = taicAIBoxMigrateRepository;
        }

        /// <summary>
        /// 获取AIBOX模板分页
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<List<TaicTemplateModel>> GetTemplatePage(TaicTemplateSearchModel searchModel)
        {
            // The seed predicate is true, so with no filters set every template matches; each
            // filter present is ANDed on.
            var predicate = LinqKit.PredicateBuilder.New<TaicAiboxTemplate>(true);
            // A null or empty Name adds no filter; otherwise CName must contain it as a substring.
            if (!string.IsNullOrEmpty(searchModel.Name))
                predicate = predicate.And(i => i.CName.Contains(searchModel.Name));
            if (searchModel.CStatus.HasValue)
                predicate = predicate.And(i => i.CStatus == searchModel.CStatus);
            // The repository does the paging, using searchModel.PageIndex and PageSize with the
            // I_Sort column as the sort key.
            var pageData = await _taicAIBoxTemplateRepository.GetPageAsync(predicate, "I_Sort", true, searchModel.PageIndex, searchModel.PageSize, true);
            // The total row count goes back into the caller's searchModel, because the returned
            // list holds only the current page.
            searchModel.TotalCount = pageData.Totals;
            var result = _mapper.Map<List<TaicAiboxTemplate>, List<TaicTemplateModel>>(pageData.Rows);
            return result;
        }

        public async Task<TaicTemplateModel> GetTemplate(string id)
        {
            var template = await _taicAIBoxTemplateRepository.GetByIdAsync(id);
            var result = _mapper.Map<TaicTemplateModel>(template);
            return result;
        }

        public async Task<bool> CreateOneAsync(TaicTemplateModel viewModel)
        {

            // The id is set before rendering because the QR code is built from CId; the helper's
            // returned path is what gets stored on the entity.
            var aiboxTemplate = _mapper.Map<TaicAiboxTemplate>(viewModel);
            aiboxTemplate.CId = Guid.NewGuid().ToString();
            string path = QRCoderHelper.RenderQrCode(aiboxTemplate.CId, "M", _claims.Linsence, 500, 500);
            aiboxTemplate.CQrcode = path;
            aiboxTemplate.CCreateBy = _claims.ApiUserId.ToString();
            _taicAIBoxTemplateRepository.Create(aiboxTemplate);
            // A false save result throws, so in practice this method returns true or throws.
            var result = await _taicAIBoxTemplateRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
            return result;
        }

        public async Task<bool> DeleteAsync(string id)
        {
            var aiboxTemplate = await _taicAIBoxTemplateRepository.GetByIdAsync(id);
            if (aiboxTemplate == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            //禁用
            aiboxTemplate.CStatus = 0;
            // The row is only marked with status 0, so GetTemplatePage still lists it unless the
            // caller filters on CStatus.
            aiboxTemplate.DLastUpdatedOn = DateTime.Now;
            aiboxTemplate.CLastUpdatedBy = _claims.ApiUserId.ToString();
            _taicAIBoxTemplateRepository.Update(aiboxTemplate);
            var result = await _taicAIBoxTemplateRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
            return result;
        }

        public async Task<bool> UpdateTemplate(string id, TaicTemplateModel templateModel)
        {
            var aiboxTemplate = await _taicAIBoxTemplateRepository.GetByIdAsync(id);
            if (aiboxTemplate == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // Copies the model's mapped fields onto the loaded entity in place; unlike
            // DeleteAsync, no last-updated fields are stamped here.
            _mapper.Map(templateModel, aiboxTemplate);
            _taicAIBoxTemplateRepository.Update(aiboxTemplate);
            var result = await _taicAIBoxTemplateRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
            return result;
        }

        #region MyRegion

        public async Task<List<AiBoxModel>> GetAiBoxPage(AiBoxSearchModel searchModel)
        {
            // Filtering and paging for boxes are done entirely inside the repository's GetList.
            var result = await _taicAIBoxRepository.GetList(searchModel);
            return result.ToList();
        }


        public async Task<AiBoxModel> GetAiBox(string id)
        {
            var aibox = await _taicAIBoxRepository.GetByIdAsync(id);
            var result = _mapper.Map<AiBoxModel>(aibox);
            return result;
        }

        public async Task<bool> AddAiBox(AiBoxModel aiBoxModel)
        {
            var taicAibox = _mapper.Map<TaicAibox>(aiBoxModel);
            // As with templates, the new CId must exist before the QR code is rendered from it.
            taicAibox.CId = Guid.NewGuid().ToString();
            string path = QRCoderHelper.RenderQrCode(taicAibox.CId, "M", _claims.Linsence, 500, 500);
            taicAibox.CQrcode = path;
            taicAibox.CCreateBy = _claims.ApiUserId.ToString();
            _taicAIBoxRepository.Create(taicAibox);
            var result = await _taicAIBoxRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
            return result;
        }

        public async Task<bool> DelAiBox(string id)
        {
            var taicAibox = await _taicAIBoxRepository.GetByIdAsync(id);
            if (taicAibox == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            //禁用
            taicAibox.CStatus = 0;
            // Soft delete: status 0 plus last-updated stamps, and the box row itself is kept.
            taicAibox.DLastUpdatedOn = DateTime.Now;
            taicAibox.CLastUpdatedBy = _claims.ApiUserId.ToString();
            _taicAIBoxRepository.Update(taicAibox);
            var result = await _taicAIBoxRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
            return result;
        }

        public async Task<bool> UpdateAiBox(string id, AiBoxModel aiBoxModel)
        {
            var taicAibox = await _taicAIBoxRepository.GetByIdAsync(id);
            if (taicAibox == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // The model is mapped onto the tracked entity, so only the fields covered by the
            // mapping change.
            _mapper.Map(aiBoxModel, taicAibox);
            _taicAIBoxRepository.Update(taicAibox);
            var result = await _taicAIBoxRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
            return result;
        }


        /// <summary>
        /// 新增设备与AiBox
        /// </summary>
        /// <param name="devAiboxModel"></param>
        /// <returns></returns>
        public async Task<bool> AddDevAIBox(DevAiboxModel devAiboxModel)
        {
            // One binding row is built per camera code, each with its own new id; a camera code
            // listed twice yields two rows.
            List<TaicDevAibox> devAiboxes = new List<TaicDevAibox>();
            devAiboxModel.CCameraCode.ForEach(x =>
            {
                devAiboxes.Add(new TaicDevAibox()
                {
                    CId = Guid.NewGuid().ToString(),
                    CAiboxCode = devAiboxModel.CAiboxCode,
                    CCameraCode = x,
                    CCreateBy = _claims.ApiUserId.ToString(),
                    CCreator = _claims.ApiUserName,
                    DCreateOn = DateTime.Now
                });
            });
            //取该AIBOX下所有设备
            var dels = await _taicAIBoxRepository.DbContext.TaicDevAiboxes.Where(x => x.CAiboxCode == devAiboxModel.CAiboxCode).ToListAsync();
            //删除重新添加
            _taicAIBoxRepository.DbContext.TaicDevAiboxes.RemoveRange(dels);
            //添加
            await _taicAIBoxRepository.DbContext.TaicDevAiboxes.AddRangeAsync(devAiboxes);
            // Removing the old bindings and adding the new ones are committed in one SaveAsync, so
            // the box's bindings become exactly the submitted list. For example, a box bound to
            // cameras A and B that receives [B, C] ends with rows for B (under a new id) and C,
            // and an empty list clears all of them. A false result is returned here rather than
            // thrown.
            var row = await _taicAIBoxRepository.SaveAsync();
            return row;
        }

        /// <summary>
        /// 获取AIBOX下的设备绑定
        /// </summary>
        /// <param name="aiboxCode"></param>
        /// <returns></returns>
        public async Task<object> GetDevAibox(string aiboxCode)
        {
            // Returns the raw binding entities for the box, typed as object.
            return await _taicAIBoxRepository.DbContext.TaicDevAiboxes.Where(x => x.CAiboxCode == aiboxCode).ToListAsync();
        }

        /// <summary>
        /// 删除设备与AIBOX绑定关系
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<bool> DelDevAibox(string id)
        {
            // A binding is found by its own CId, not by box or camera code.
            var devAibox = _taicAIBoxRepository.DbContext.TaicDevAiboxes.Where(x => x.CId == id).FirstOrDefault();
             _taicAIBoxRepository.DbContext.TaicDevAiboxes.Remove(devAibox);
            var row = await _taicAIBoxRepository.SaveAsync();
            return row;

        }


        /// <summary>
        /// AIBOX迁移
        /// </summary>
        /// <param name="addModel"></param>
        /// <returns></returns>

        public async Task<bool> AddAIBoxMigrate(AddAIBoxMigrateModel addModel)
        {
            // The migration record is built from the request and stamped before the box is looked
            // up.
            var aiboxMigrate = _mapper.Map<TaicAiboxMigrate>(addModel);
            aiboxMigrate.CId = Guid.NewGuid().ToString();
            aiboxMigrate.CCreateBy = _claims.ApiUserId.ToString();
            aiboxMigrate.DCreateOn = DateTime.Now.ToString("yyy-MM-dd HH:mm:ss");
            // CAiboxCode is used as the box's primary key for this lookup.
            var taicAibox = await _taicAIBoxRepository.GetByIdAsync(addModel.CAiboxCode);
            if (taicAibox == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // Migration moves the box to the request's CCurrentStoreCode and records who changed
            // it.
            taicAibox.CStoreCode = addModel.CCurrentStoreCode;
            taicAibox.DLastUpdatedOn = DateTime.Now;
            taicAibox.CLastUpdatedBy = _claims.ApiUserId.ToString();
            _taicAIBoxRepository.Update(taicAibox);
            _taicAIBoxMigrateRepository.Create(aiboxMigrate);
            // A single SaveAsync, on the migrate repository, follows both the box Update and the
            // migration Create.
            var result = await _taicAIBoxMigrateRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("迁移失败");
            }
            return result;
        }

        /// <summary>
        /// 获取AIBOX迁移记录
        /// </summary>
        /// <param name="aiboxCode"></param>
        /// <returns></returns>
        public async Task<object> GetAIBoxMigrate(string aiboxCode)
        {
            // Returns every migration record whose CAiboxCode matches.
            return await _taicAIBoxMigrateRepository.GetByConditionAsync(x => x.CAiboxCode == aiboxCode);
        }
        #endregion 
    }
}
