/*
 * Manages three related record kinds (commands, instructions and the link rows joining them), each
 * through its own repository, with create, read, update and delete operations that follow one
 * pattern. Writes load or map an entity, stamp audit fields from the caller's claims and the local
 * clock, hand it to the repository and then call SaveAsync, turning a false result into an
 * exception. Reads pass a search model straight to the repository's condition query, and
 * single-item reads reuse that query with pagination off. Hard deletes of a command, and of an
 * instruction when requested, consult the link repository first and refuse while any link row
 * still references the record.
 */
using AutoMapper;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Zentato.Core.Common.Const;
using Zentato.Core.Common.Response;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.SearchModel.EPatrol;
using Zentato.Inspection.Model.SearchModel.PD;
using Zentato.Inspection.Model.SearchModel.RFID;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository.LGS.Interface;
using Zentato.Inspection.Service.LGS.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Zentato.Inspection.Repository.DEV.Interface;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Service.DEV.Interface;
using Zentato.Inspection.Model.SearchModel.DEV;

namespace Zentato.Inspection.Service.DEV
{
    public class DEVCmdService : IDEVCmdService 
    {
        /// <summary>
        /// Each repository owns one record kind: _repository holds commands, _InstructionRepository
        /// holds instructions, and _CmdInstructionRepository holds the link rows, whose C_CmdCode
        /// and C_Instruction values are matched against command and instruction ids.
        /// </summary>
        private readonly IDevCmdRepository _repository;
        private readonly IDevInstructionRepository _InstructionRepository;
        private readonly IDevCmdInstructionRepository _CmdInstructionRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, ApiUserName and Linsence, which feed every creator and modifier
        /// stamp below.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;

        public DEVCmdService(IClaimsAccessor claims, InspectionDbContext sqlDBContext, IDevCmdRepository repository, IMapper mapper, IDevInstructionRepository InstructionRepository, IDevCmdInstructionRepository CmdInstructionRepository)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
            _InstructionRepository = InstructionRepository;
            _CmdInstructionRepository = CmdInstructionRepository;
        }

        /// <summary>
        /// Creates a command with a fresh GUID string as C_ID, overriding any id the mapping
        /// produced, and stamps the creator fields from the claims; C_Status starts at "1".
        /// </summary>
        public async Task CreateOneAsync(DevCmdViewModel viewModel)
        {
            var id=Guid.NewGuid().ToString();
            var content = _mapper.Map<TDEV_Cmd>(viewModel);
            content.C_ID = id;
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.D_CreateOn = System.DateTime.Now;
            content.C_Creator = _claims.ApiUserName;
            content.C_Status = "1";
            _repository.Create(content);
            // A false save result is the only failure signal checked here, and it becomes a
            // generic exception with a creation-failure message.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        

        /// <summary>
        /// Permanently removes a command. It throws when the id is unknown, and it also throws when
        /// any link row has C_CmdCode equal to this id, so linked commands must be unlinked first
        /// through CmdInstructionDeleteAsync.
        /// </summary>
        public async Task DeleteAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            var data= await _CmdInstructionRepository.GetByConditionAsync(t=>t.C_CmdCode==id);
            // The null test covers a repository that returns null rather than an empty sequence;
            // Count() enumerates the result only to test for at least one row.
            if (data!=null&&data.Count()>0)
            {
                throw new Exception("该数据已被关联，无法删除");
            }
            _repository.Delete(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Soft-disables a command: the row stays, C_Status becomes "0" and the modifier fields are
        /// stamped. No link check is made, so commands still referenced by links can be disabled.
        /// </summary>
        public async Task DisableAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = System.DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;
            content.C_Status = "0";
            _repository.Update(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Reuses the condition query filtered by C_ID with pagination off and returns the first
        /// match as a view model, or null when nothing matches.
        /// </summary>
        public async Task<DevCmdViewModel> GetByIdAsync (string id)
        {
            DevCmdSearchModel searchModel = new DevCmdSearchModel();
            searchModel.C_ID = id;
            searchModel.IsPagination = false;
            var items = await _repository.GetConditionAsync(searchModel);
            var content= items.FirstOrDefault();
            return content;
        }

        /// <summary>
        /// Updates the command whose id is code by loading it, stamping the modifier fields,
        /// copying the view model onto the loaded entity and saving.
        /// </summary>
        public async Task UpdateAsync(string code, DevCmdViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(code);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            // When _claims.Linsence is null, the modifier id is the caller's ApiUserId; otherwise
            // a fixed id string is recorded in its place.
            content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId.ToString() : "6e864cbc-5252-11ec-8681-fa163e02b3e4";
            content.D_LastUpdatedOn = System.DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;
            // The audit fields are assigned before this map, so any field that the mapping
            // configuration also writes takes the view model's value.
            // LgsLargeScreenTemplateService.UpdateAsync stamps after mapping instead.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Passes the search model through unchanged; filtering and paging are left entirely to the
        /// repository.
        /// </summary>
        public async Task<IEnumerable<DevCmdViewModel>> GetConditionAsync(DevCmdSearchModel searchModel)
        {

            var dtoList = await _repository.GetConditionAsync(searchModel);
            return dtoList;
        }

        /// <summary>
        /// Repeats the CreateOneAsync steps for an instruction: a new GUID id, creator stamps and
        /// C_Status "1".
        /// </summary>
        public async Task InstructionCreateOneAsync(DevInstructionViewModel viewModel)
        {

            var id = Guid.NewGuid().ToString();
            var content = _mapper.Map<TDEV_Instruction>(viewModel);
            content.C_ID = id;
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.D_CreateOn = System.DateTime.Now;
            content.C_Creator = _claims.ApiUserName;
            content.C_Status = "1";
            _InstructionRepository.Create(content);
            var result = await _InstructionRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Deletes or disables an instruction depending on bol. With bol true, the row is
        /// physically removed, but only when no link row has C_Instruction equal to id. With the
        /// default false, it is soft-disabled (C_Status "0" plus modifier stamps) without any link
        /// check. Both paths share the single save at the end.
        /// </summary>
        public async Task InstructionDeleteAsync(string id,bool bol=false)
        {
            var content = await _InstructionRepository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            if (bol)
            {
                var data = await _CmdInstructionRepository.GetByConditionAsync(t => t.C_Instruction == id);
                if (data != null && data.Count() > 0)
                {
                    throw new Exception("该数据已被关联，无法删除");
                }

                _InstructionRepository.Delete(content);
            }
            else
            {
                
                content.C_LastUpdatedBy = _claims.ApiUserId.ToString();
                content.D_LastUpdatedOn = System.DateTime.Now;
                content.C_Modifier = _claims.ApiUserName;
                content.C_Status = "0";
                _InstructionRepository.Update(content);
            }
           

            var result = await _InstructionRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Same lookup as GetByIdAsync, run against the instruction repository: filter by C_ID, no
        /// paging, first match or null.
        /// </summary>
        public async Task<DevInstructionViewModel> GetInstructionByIdAsync(string id)
        {
            DevInstructionSearchModel searchModel = new DevInstructionSearchModel();
            searchModel.C_ID = id;
            searchModel.IsPagination = false;
            var items = await _InstructionRepository.GetConditionAsync(searchModel);
            var content = items.FirstOrDefault();
            return content;
        }

        /// <summary>
        /// Follows the same order as UpdateAsync, including the Linsence-based choice of modifier
        /// id and stamping before mapping.
        /// </summary>
        public async Task InstructionUpdateAsync(string code, DevInstructionViewModel updateModel)
        {
            var content = await _InstructionRepository.GetByIdAsync(code);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId.ToString() : "6e864cbc-5252-11ec-8681-fa163e02b3e4";
            content.D_LastUpdatedOn = System.DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;
            _mapper.Map(updateModel, content);
            _InstructionRepository.Update(content);
            var result = await _InstructionRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public async Task<IEnumerable<DevInstructionViewModel>> GetInstructionConditionAsync(DevInstructionSearchModel searchModel)
        {

            var dtoList = await _InstructionRepository.GetConditionAsync(searchModel);
            return dtoList;
        }

        /// <summary>
        /// Returns the instructions tied to a command as DevInstructionInfo items; how the command
        /// is picked out of searchModel is decided by the repository query.
        /// </summary>
        public async Task<List<DevInstructionInfo>> GetInstructionByCmdCode(DevInstructionSearchModel searchModel)
        {

            var dtoList = await _InstructionRepository.GetInstructionByCmdCode(searchModel);
            return dtoList;

        }

        /// <summary>
        /// Creates a link row with a new GUID id and creator stamps. Unlike the command and
        /// instruction creates, it assigns no C_Status, so the link keeps whatever the mapping
        /// gives.
        /// </summary>
        public async Task CmdInstructionCreateOneAsync(DevCmdInstructionViewModel viewModel)
        {

            var id = Guid.NewGuid().ToString();
            var content = _mapper.Map<TDEV_CmdInstruction>(viewModel);
            content.C_ID = id;
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.D_CreateOn = System.DateTime.Now;
            content.C_Creator = _claims.ApiUserName;
     
            _CmdInstructionRepository.Create(content);
            var result = await _CmdInstructionRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Physically removes a link row with no dependency check. Removing links is what allows
        /// DeleteAsync, or InstructionDeleteAsync with bol true, to succeed afterwards.
        /// </summary>
        public async Task CmdInstructionDeleteAsync(string id)
        {
            var content = await _CmdInstructionRepository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
           
            _CmdInstructionRepository.Delete(content);

            var result = await _CmdInstructionRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<DevCmdInstructionViewModel> GetCmdInstructionByIdAsync(string id)
        {
            DevCmdInstructionSearchModel searchModel = new DevCmdInstructionSearchModel();
            searchModel.C_ID = id;
            searchModel.IsPagination = false;
            var items = await _CmdInstructionRepository.GetConditionAsync(searchModel);
            var content = items.FirstOrDefault();
            return content;
        }

        /// <summary>
        /// Copies the view model onto the stored link and saves; no modifier or timestamp fields
        /// are stamped here.
        /// </summary>
        public async Task CmdInstructionUpdateAsync(string code, DevCmdInstructionViewModel updateModel)
        {
            var content = await _CmdInstructionRepository.GetByIdAsync(code);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            _mapper.Map(updateModel, content);
            _CmdInstructionRepository.Update(content);
            var result = await _CmdInstructionRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Delegates to the link repository's condition query, with filtering and paging defined by
        /// searchModel.
        /// </summary>
        public async Task<IEnumerable<DevCmdInstructionViewModel>> GetCmdInstructionConditionAsync(DevCmdInstructionSearchModel searchModel)
        {

            var dtoList = await _CmdInstructionRepository.GetConditionAsync(searchModel);
            return dtoList;
        }

        public Task<int> UpdateOneAsync(DevCmdViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
