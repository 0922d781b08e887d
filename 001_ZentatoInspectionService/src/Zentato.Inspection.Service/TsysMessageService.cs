using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Repository.SYS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Newtonsoft.Json;

/**
 * 类名：TsysMessage
 * 功能：系统消息业务实现类
 */

namespace Zentato.Inspection.Service
{
    public class TsysMessageService : ITsysMessageService
    {
        private readonly ITsysMessageRepository _repository;
        private readonly ITsysMessageFileRepository _tsysMessageFileRepository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly IUnitOfWork _unitOfWork;

        public TsysMessageService(IClaimsAccessor claims, ITsysMessageRepository repository, IMapper mapper, ITsysMessageFileRepository tsysMessageFileRepository, IUnitOfWork unitOfWork)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _tsysMessageFileRepository = tsysMessageFileRepository;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// 新增系统消息
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TsysMessageViewModel viewModel)
        {
            // result alone decides the finally block: commit only when every registration reported
            // success, otherwise roll back. It starts false so an exception before the first
            // registration still rolls back.
            bool result = false;
            try
            {
                _unitOfWork.BeginTransaction();

                TSYS_Message content = _mapper.Map<TSYS_Message>(viewModel);

                content.C_ID = Guid.NewGuid().ToString();
                content.C_CreateBy = _claims.ApiUserId.ToString();
                content.D_CreateOn = DateTime.Now;
                content.C_Status = "1";
                result = await _unitOfWork.RegisterNew<TSYS_Message>(content);
                if (!result)
                {
                    throw new Exception("创建失败");
                }
                // Attachments are optional; with a null or empty list only the message is
                // committed.
                if (viewModel.fileList != null && viewModel.fileList.Count > 0)
                {
                    List<TSYS_MessageFile> fileList = new List<TSYS_MessageFile>();
                    foreach (var item in viewModel.fileList)
                    {
                        TSYS_MessageFile detail = new TSYS_MessageFile
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_MessageCode = content.C_ID,
                            C_Url = item.C_Url,
                            C_Type = item.C_Type,
                            C_CreateBy = _claims.ApiUserId.ToString(),
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        };
                        fileList.Add(detail);
                    }
                    if (fileList.Count > 0)
                    {
                        // The range result replaces the message result, so a failed attachment
                        // insert also rolls back the message.
                        result = await _unitOfWork.RegisterRangeNew<TSYS_MessageFile>(fileList);
                    }
                }
            }
            catch
            {
                // Forces rollback even if an earlier registration had already set result to true;
                // the bare throw keeps the original stack trace.
                result = false;
                throw;
            }
            finally
            {
                // Runs on every path, so each BeginTransaction ends in exactly one commit or one
                // rollback.
                if (result)
                    await _unitOfWork.CommitAsync();
                else
                    _unitOfWork.Rollback();
            }

        }
        /// <summary>
        /// 接受报警消息并新增消息用于推送
        /// </summary>
        /// <param name="almRecord"></param>
        /// <returns></returns>
        public async Task<bool> AddMessage(AlmRecordOutput almRecord)
        {
            // Duplicate check: if a message already exists for this alarm Id, the method returns
            // true without inserting, so repeated delivery of the same alarm yields one message.
            // It runs before BeginTransaction, so the early return leaves no transaction open.
            IEnumerable<TSYS_Message> IsData = await _repository.GetByConditionAsync(t => t.C_GenerationCode == almRecord.Id.ToString());
            List<TSYS_Message> dataList = IsData.ToList();
            if (dataList != null && dataList.Count() > 0)
            {
                return true;
            }
            bool result = false;
            try
            {
                _unitOfWork.BeginTransaction();

                TSYS_Message content = new TSYS_Message();
                content.C_ID = Guid.NewGuid().ToString();
                // Creator and license fields are fixed values here rather than claims, so this
                // path does not depend on a signed-in user.
                content.C_LicenseCode = "SYSTEM";
                content.C_Content = almRecord.Event_Name;
                content.C_DevStoreCode = "d705ceb5-7473-4b19-91dd-d3eff223f05b";
                content.C_MsgTypeCode = "MSG_TYPE_024";
                content.C_Subject = almRecord.Device_TypeName + "报警";
                content.D_MsgCreateOn = almRecord.StartTime;
                // Stored as the string form of the alarm Id; the duplicate check above compares
                // against the same ToString form.
                content.C_GenerationCode = almRecord.Id.ToString();
                content.I_GenerationType = 1;
                content.I_MsgStatus = 1;
                content.C_Remark = "来源：AI项目报警处理";
                content.C_CreateBy = "6e864cbc-5252-11ec-8681-fa163e02b3e4";
                content.C_Creator = "AI";
                content.D_CreateOn = DateTime.Now;
                content.C_Status = "1";

                result = await _unitOfWork.RegisterNew<TSYS_Message>(content);

                if (!result)
                {
                    throw new Exception("创建失败");
                }

                // The image and region data are stored together as one JSON text on a single
                // attachment row. The property names come from this anonymous type as written,
                // e.g. {"panoramaId":...,"panoramaUrl":...,"roiJson":...}.
                var textJson = new
                {
                    panoramaId = almRecord.PanoramaId,
                    panoramaUrl = almRecord.PanoramaUrl,
                    roiJson = almRecord.RoiJson,
                    nonRoiJson = almRecord.NonRoiJson,
                    detectionFrameJson = almRecord.DetectionFrameJson
                };
                string datas = JsonConvert.SerializeObject(textJson);

                TSYS_MessageFile detail = new TSYS_MessageFile
                {
                    C_ID = Guid.NewGuid().ToString(),
                    C_MessageCode = content.C_ID,
                    C_Type = "FILE_TYP_006",
                    C_Text = datas,
                    C_CreateBy = "6e864cbc-5252-11ec-8681-fa163e02b3e4",
                    D_CreateOn = DateTime.Now,
                    C_Status = "1"
                };
                // The attachment result becomes the final result, so a failed attachment
                // registration rolls back the message as well.
                result = await _unitOfWork.RegisterNew<TSYS_MessageFile>(detail);
            }
            catch
            {
                result = false;
                throw;
            }
            finally
            {
                if (result)
                    await _unitOfWork.CommitAsync();
                else
                    _unitOfWork.Rollback();
            }

            // False means the attachment registration returned false and both rows were rolled
            // back; a failed message registration throws instead.
            return result;
        }
        /// <summary>
        /// 删除系统消息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = DateTime.Now;
            // Soft delete: status "0" hides the row from GetAllAsync, which keeps only status "1".
            // Attachment rows are left as they are.
            content.C_Status = "0";
            _repository.Update(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// 查询所有系统消息
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TsysMessageViewModel>> GetAllAsync()
        {
            IEnumerable<TSYS_Message> pagedList = await _repository.GetAllAsync();
            // Only active messages (status "1") are returned; deleted rows remain stored.
            IEnumerable<TsysMessageViewModel> contentDtoList = _mapper.Map<IEnumerable<TsysMessageViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        /// <summary>
        /// 查询根据条件查询系统消息
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TsysMessageViewModel>> GetConditionAsync(TsysMessageSearchModel searchModel)
        {
            var data = await _repository.GetList(searchModel);
            return data;
        }

        /// <summary>
        /// 查询根据条件查询系统消息
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TsysMessageModel>> GetConditionScreenAsync(TsysMessageSearchModel searchModel)
        {
            var data = await _repository.GetList(searchModel);
            IEnumerable<TsysMessageModel> result = _mapper.Map<IEnumerable<TsysMessageViewModel>, IEnumerable<TsysMessageModel>>(data);
            return result;
        }
        /// <summary>
        /// 根据Id获取对应系统消息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TsysMessageViewModel> GetByIdAsync(string id)
        {
            TsysMessageSearchModel searchModel = new TsysMessageSearchModel();
            searchModel.C_ID = id;
            // Pagination is off so the match is not cut off by page settings.
            searchModel.IsPagination = false;
            var content = await _repository.GetList(searchModel);
            if (content == null)
            {
                return null;
            }
            // No match gives null; attachments are loaded only for an existing message, and only
            // active ones.
            var contentDto = content.FirstOrDefault();
            if (contentDto != null)
            {
                TsysMessageFileSearchModel fileSearch = new TsysMessageFileSearchModel();
                fileSearch.C_MessageCode = id;
                fileSearch.IsPagination = false;
                fileSearch.C_Status = "1";
                // The cast requires the repository to return a List; any other sequence type
                // throws InvalidCastException.
                contentDto.fileList = (List<MessageFileViewModel>)await _tsysMessageFileRepository.GetList(fileSearch);
            }
            return contentDto;
        }
        /// <summary>
        /// 修改消息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(string id, TsysMessageUpdateModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            // Mapping runs before the audit fields are set, so the audit values always override
            // anything in the update model.
            _mapper.Map(updateModel, content);

            content.C_LastUpdatedBy = _claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = DateTime.Now;

            _repository.Update(content);
            bool result = await _repository.SaveAsync();

            // Attachment changes run only after the message is saved and outside any transaction,
            // so a later failure leaves the message update in place.
            if (result)
            {
                //删除附件
                if (updateModel.DelFile != null && updateModel.DelFile.Count > 0)
                {
                    bool delFileResult = await _tsysMessageFileRepository.DeleteMultitByID(updateModel.DelFile);
                }

                if (updateModel.fileList != null && updateModel.fileList.Count > 0)
                {
                    List<TSYS_MessageFile> fileList = new List<TSYS_MessageFile>();
                    foreach (var item in updateModel.fileList)
                    {
                        TSYS_MessageFile detail = new TSYS_MessageFile
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_MessageCode = content.C_ID,
                            C_Url = item.C_Url,
                            C_Type = item.C_Type,
                            C_CreateBy = _claims.ApiUserId.ToString(),
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        };
                        fileList.Add(detail);
                    }
                    if (fileList.Count > 0)
                    {
                        // Success here needs at least one inserted row; zero makes the method
                        // throw although the message update is already saved.
                        result = await _tsysMessageFileRepository.CreateRangeAsync(fileList) > 0;
                    }
                }
            }

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }
        /// <summary>
        /// 用户点击查看后更新状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="msgStatus"></param>
        /// <returns></returns>
        public async Task UpdateMsgStatusAsync(string id, int msgStatus)
        {
            bool result = await _repository.UpdateMsgStatus(id, msgStatus);
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Not supported by this service; always throws.
        /// </summary>
        public Task<int> UpdateOneAsync(TsysMessageViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TsysMessageViewModel>> GetByConditionAsync(Expression<Func<TsysMessageViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
