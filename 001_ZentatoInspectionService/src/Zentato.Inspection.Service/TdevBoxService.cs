/*
 * Manages gateway box records: creation with a unique box number and a generated QR code, copying
 * a box together with its linked device spots, soft deletion, editing and lookup. Each new record
 * gets a fresh GUID as C_ID, and that same ID is what its QR code encodes. Single-record writes
 * call the repository's Create or Update and then SaveAsync, and a failed save becomes an
 * exception. Copying runs inside a unit-of-work transaction, so the new box and its spots are
 * committed or rolled back together. Creator and editor stamps come from the current claims.
 */
using AutoMapper;
using Zentato.Core.Common;
using Zentato.Inspection.Common.Enums;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Common.Accessor.Interface;
using System.Linq.Expressions;
using Zentato.Inspection.Common.QR;
using System.ComponentModel.Design;
using System.IO;
using System.Xml.Schema;
using Newtonsoft.Json.Linq;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 网关配置表
    /// </summary>
    public class TdevBoxService : ITdevBoxService
    {
        /// <summary>
        /// Box repository, used for lookups and for every single-entity write outside the copy
        /// transaction.
        /// </summary>
        private readonly ITdevBoxRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        private readonly ITmtnDevOpsRecordRepository _tmtnDevOpsRecordRepository;
        /// <summary>
        /// Unit of work used only by CopyCreateAsync, to put the copied box and its spots in one
        /// transaction.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Device-spot links: a spot belongs to a box when its C_BoxCode equals that box's C_ID.
        /// </summary>
        private readonly ITdevBoxDevSpotRepository _devBoxDevSpotRepository;
        public TdevBoxService(ITmtnDevOpsRecordRepository tmtnDevOpsRecordRepository, IClaimsAccessor claims, InspectionDbContext sqlDBContext, ITdevBoxRepository repository, IMapper mapper, IUnitOfWork unitOfWork, ITdevBoxDevSpotRepository devBoxDevSpotRepository)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
            _tmtnDevOpsRecordRepository = tmtnDevOpsRecordRepository;
            _unitOfWork = unitOfWork;
            _devBoxDevSpotRepository = devBoxDevSpotRepository;
        }

        /// <summary>
        /// 信息添加
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TdevBoxViewModel viewModel)
        {
            //判断网关编号
            var datas = await _repository.GetByConditionAsync(t => t.C_BoxNo == viewModel.C_BoxNo);
            // Any existing row with the same box number blocks creation whatever its status, so a
            // soft-deleted box still holds its number.
            if (datas.Count() > 0 && datas.FirstOrDefault() != null)
            {
                throw new Exception("网关编号已存在！");
            }

            // The ID is made first because the QR code encodes it; the string RenderQrCode returns
            // is stored in C_QRCode.
            string id = Guid.NewGuid().ToString();
            string path = QRCoderHelper.RenderQrCode(id, eccLevel: "M", logoLinsence: _claims.Linsence, width: 500, height: 500);

            var content = _mapper.Map<TDEV_Box>(viewModel);
            content.C_ID = id;
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // Status "1" marks an active record; DeleteAsync sets "0" instead of removing the row.
            content.C_Status = "1";
            content.C_QRCode = path;


            _repository.Create(content);

            // SaveAsync reports failure as false rather than throwing, so it is turned into an
            // exception here.
            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 拷贝创建
        /// </summary>
        /// <param name="oldId"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CopyCreateAsync(string oldId)
        {
            // The loaded entity itself becomes the copy: its key and stamps are overwritten below
            // and it is registered as a new row.
            var content = await _repository.GetByIdAsync(oldId);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            bool result = false;
            // Everything from here is one transaction; the finally block commits only when result
            // ends true.
            _unitOfWork.BeginTransaction();
            try
            {
                string newId = Guid.NewGuid().ToString();
                string path = QRCoderHelper.RenderQrCode(newId, eccLevel: "M", logoLinsence: _claims.Linsence, width: 500, height: 500);
                content.C_ID = newId;
                // The suffix marks the copy, e.g. a box named "Gate A" becomes "Gate A-拷贝".
                content.C_Name = content.C_Name + "-拷贝";
                content.C_CreateBy = _claims.ApiUserId;
                content.D_CreateOn = DateTime.Now;
                content.C_Status = "1";
                content.C_QRCode = path;
                // Update stamps are cleared so the copy carries only creation stamps.
                content.C_LastUpdatedBy = null;
                content.D_LastUpdatedOn = null;

                result = await _unitOfWork.RegisterNew<TDEV_Box>(content);


                // Spots are copied only if the box registration succeeded; a false result skips
                // them and leads to a rollback without any exception.
                if (result)
                {
                    // Spots are found by oldId because content.C_ID already holds the new ID.
                    var devBoxDevSpot=await _devBoxDevSpotRepository.GetByConditionAsync(t => t.C_BoxCode == oldId);
                    List<TDEV_BoxDevSpot> boxDevList = new List<TDEV_BoxDevSpot>();
                    foreach (var item in devBoxDevSpot)
                    {
                        if (item != null)
                        {
                            var tDEV_Web = new TDEV_BoxDevSpot();
                            tDEV_Web = item;
                            // Each spot gets a new key and is pointed at the new box, with the
                            // current user and time as creator.
                            tDEV_Web.C_ID = Guid.NewGuid().ToString();
                            tDEV_Web.C_BoxCode = content.C_ID;
                            tDEV_Web.C_LastUpdatedBy = null;
                            tDEV_Web.D_LastUpdatedOn = null;
                            tDEV_Web.C_CreateBy = _claims.ApiUserId;
                            tDEV_Web.D_CreateOn = DateTime.Now;
                            boxDevList.Add(tDEV_Web);
                        }
                    }
                    // With no spots, result keeps the true value from the box registration and the
                    // box alone is committed; if the range registration returns false, the box is
                    // rolled back too.
                    if (boxDevList != null && boxDevList.Count > 0)
                    {
                        result = await _unitOfWork.RegisterRangeNew<TDEV_BoxDevSpot>(boxDevList.ToList());
                    }
                }
            }
            catch {
                // Setting false makes the finally block roll back before the exception reaches the
                // caller.
                result = false;
                throw;
            }
            finally {
                // Trace: box true and two spots true leads to a commit; box true and spots false
                // rolls back both, and the method still returns normally.
                if (result)
                    await _unitOfWork.CommitAsync();
                else
                    _unitOfWork.Rollback();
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
            // Soft delete: the row stays, and only its status and update stamps change.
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
        public async Task UpdateAsync(string code, TdevBoxUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TDEV_Box? content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            //判断网关编号
            var datas = await _repository.GetByConditionAsync(t => t.C_BoxNo == updateModel.C_BoxNo && t.C_ID != code);
            // The check leaves out the record being edited, so resubmitting its own box number
            // passes, while another row with that number, of any status, stops the update.
            if (datas.Count() > 0 && datas.FirstOrDefault() != null)
            {
                throw new Exception("网关编号已存在！");
            }

            // With no license claim the editor is the API user; otherwise a fixed GUID is recorded
            // as the editor.
            content.C_LastUpdatedBy = _claims.Linsence==null? _claims.ApiUserId :Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
            content.D_LastUpdatedOn = DateTime.Now;

            // The update model is mapped in place onto the loaded entity after the stamps are set,
            // and Update then marks the entity for saving.
            _mapper.Map(updateModel, content, typeof(TdevBoxUpdateModel), typeof(TDEV_Box));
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
        public async Task<IEnumerable<TdevBoxViewModel>> GetConditionAsync(TdevBoxSearchModel searchModel)
        {
            return await _repository.GetConditionAsync(searchModel);
        }

        /// <summary>
        /// 根据code查询详情
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public async Task<TdevBoxViewModel?> GetConditionByIdAsync(string code)
        {
            // Returns null when no row has this ID; status is not checked, so soft-deleted boxes
            // are returned too.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TDEV_Box? content = items.FirstOrDefault();
            if (content != null)
            {

                TdevBoxViewModel entity = _mapper.Map<TDEV_Box, TdevBoxViewModel>(content);

                return entity;
            }
            return null;
        }

        /// <summary>
        /// Delegates to the condition query, so a missing ID also gives null here.
        /// </summary>
        public async Task<TdevBoxViewModel> GetByIdAsync(string id) => await GetConditionByIdAsync(id);

        public Task<int> UpdateOneAsync(TdevBoxViewModel viewModel, params string[] fields)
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
