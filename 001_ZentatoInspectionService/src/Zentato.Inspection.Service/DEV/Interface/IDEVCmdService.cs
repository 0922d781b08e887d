/*
 * Declares the service contract for device commands plus two further record sets, instructions and
 * command-instruction records, each given create, delete, get-by-id, update-by-key and search
 * methods. Command create, field-limited update, get-by-id, existence check and delete come from
 * IBaseService and IBaseServiceById with a string key, so DeleteAsync(string) and
 * DisableAsync(string) are separate operations on the same key type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Model.SearchModel.DEV;


namespace Zentato.Inspection.Service.DEV.Interface
{
    public interface IDEVCmdService: IBaseService<DevCmdViewModel>,
    IBaseServiceById<DevCmdViewModel,String>
    {
        /// <summary>
        /// 根据id修改DEVCmd
        /// </summary>
        /// <param name="id"></param>
        Task DisableAsync(string id);

        /// <summary>
        /// 根据id修改DEVCmd
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(string code,DevCmdViewModel updateModel);



        /// <summary>
        /// 通过条件获取DEVCmd
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<DevCmdViewModel>> GetConditionAsync(DevCmdSearchModel searchModel);

        Task InstructionCreateOneAsync(DevInstructionViewModel viewModel);

        /// <summary>
        /// When a caller omits the flag, C# fills in false from this declaration at the call site,
        /// whatever default an implementation declares.
        /// </summary>
        Task InstructionDeleteAsync(string id, bool bol = false);

        Task<DevInstructionViewModel> GetInstructionByIdAsync(string id);

        Task InstructionUpdateAsync(string code, DevInstructionViewModel updateModel);

        Task<IEnumerable<DevInstructionViewModel>> GetInstructionConditionAsync(DevInstructionSearchModel searchModel);
        /// <summary>
        /// 根据CodeCode查询指令
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<List<DevInstructionInfo>> GetInstructionByCmdCode(DevInstructionSearchModel searchModel);
        #region DevCmdInstruction CURD


        /// <summary>
        /// Methods in this region take or return DevCmdInstructionViewModel and are separate from
        /// the command and instruction methods above; get and delete take the string key as id,
        /// update takes it as code.
        /// </summary>
        Task CmdInstructionCreateOneAsync(DevCmdInstructionViewModel viewModel);

        Task CmdInstructionDeleteAsync(string id);



        Task<DevCmdInstructionViewModel> GetCmdInstructionByIdAsync(string id);


        Task CmdInstructionUpdateAsync(string code, DevCmdInstructionViewModel updateModel);


        Task<IEnumerable<DevCmdInstructionViewModel>> GetCmdInstructionConditionAsync(DevCmdInstructionSearchModel searchModel);

        #endregion  DevCmdInstruction CURD

    }
}
