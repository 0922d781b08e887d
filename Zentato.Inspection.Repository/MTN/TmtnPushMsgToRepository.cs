/*
 * Stores push settings, each row tying a device-store code to a recipient person code, a message
 * type and a push type. The delete methods remove one or several persons' rows for a device. The
 * read methods list candidate recipients and one person's current choices. PushAlarmMsgAsync
 * checks an outgoing message against the settings and fills in its display fields, and
 * GetPushMsgUserByAsync resolves the active users subscribed to a device and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnPushMsgToRepository : IRepositoryBase<TMTN_PushMsgTo>
    {
        /// <summary>
        /// 删除设备下某推送人的所有推送设置
        /// </summary>
        Task DeleteByDevPersonIdAsync(string devStoreCode, string pushPersonCode);

        /// <summary>
        /// 删除设备下多个推送人的推送设置，推送人以 "','" 连接；返回删除行数
        /// </summary>
        Task<int> DeleteByDevPersonIdMultipleAsync(string devStoreCode, string pushPersonCodes);

        /// <summary>
        /// 可接收设备消息的人员：设备所在门店所属组织下的有效用户及其角色
        /// </summary>
        Task<IEnumerable<TmtnPushMsgToUserViewModel>> GetPushMsgToUsersByAsync(string devStoreCode);

        /// <summary>
        /// 人员在设备上接收的消息类型与推送方式
        /// </summary>
        Task<TmtnUserPushMsgToViewModel> GetPushMsgTosByAsync(string devStoreCode, string userCode);

        /// <summary>
        /// 被动推送检查：消息类型存在、设备开启了推送设置、该消息类型有接收人；通过时补全设备与类型名称
        /// </summary>
        Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel);

        /// <summary>
        /// 设备某消息类型的接收用户
        /// </summary>
        Task<IEnumerable<TSYS_User>> GetPushMsgUserByAsync(string devStoreCode, string msgTypeCode);
    }

    public class TmtnPushMsgToRepository : RepositoryBase<TMTN_PushMsgTo>, ITmtnPushMsgToRepository
    {
        public TmtnPushMsgToRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task DeleteByDevPersonIdAsync(string devStoreCode, string pushPersonCode)
        {
            var rows = await Table.Where(p => p.C_DevStoreCode == devStoreCode && p.C_PushPersonCode == pushPersonCode).ToListAsync();
            await RemoveRangeAsync(rows);
        }

        public async Task<int> DeleteByDevPersonIdMultipleAsync(string devStoreCode, string pushPersonCodes)
        {
            // Codes are split on the three-character separator ',' with empty pieces dropped, so
            // "a','b" yields a and b. Quotes around the whole string stay attached, and null or
            // empty input matches no rows.
            var persons = (pushPersonCodes ?? "").Split("','", StringSplitOptions.RemoveEmptyEntries).ToList();
            var rows = await Table.Where(p => p.C_DevStoreCode == devStoreCode && persons.Contains(p.C_PushPersonCode)).ToListAsync();
            return await RemoveRangeAsync(rows);
        }

        public async Task<IEnumerable<TmtnPushMsgToUserViewModel>> GetPushMsgToUsersByAsync(string devStoreCode)
        {
            // Users are reached through the device's store and that store's organisations. Roles
            // are left-joined so a user with no role still yields one row, and only users with
            // status "1" are kept.
            var rows = await (from d in DbContext.GetDbSet<TDEV_DevStore>()
                              join so in DbContext.GetDbSet<TPNT_StoreOrg>() on d.C_StoreCode equals so.C_StoreCode
                              join u in DbContext.GetDbSet<TSYS_User>() on (Guid?)so.C_OrgCode equals u.C_OrgCode
                              join ur in DbContext.GetDbSet<TSYS_UserRole>() on u.C_UserID equals ur.C_UserCode into userRoles
                              from ur in userRoles.DefaultIfEmpty()
                              join r in DbContext.GetDbSet<TSYS_Role>() on ur.C_RoleCode equals r.C_Code into roles
                              from r in roles.DefaultIfEmpty()
                              where d.C_ID == devStoreCode && u.C_Status == "1"
                              select new { u.C_UserID, u.C_Name, RoleName = r.C_Name }).AsNoTracking().ToListAsync();
            // Grouping in memory collapses duplicates from several organisations or roles into one
            // entry per user, sorted by name. Its distinct non-null role names are comma-joined,
            // so roles A, A, B give "A,B" and no role gives an empty string.
            return rows.GroupBy(x => new { x.C_UserID, x.C_Name }).OrderBy(g => g.Key.C_Name).Select(g => new TmtnPushMsgToUserViewModel
            {
                PushPersonCode = g.Key.C_UserID,
                PushPersonName = g.Key.C_Name,
                RoleName = string.Join(",", g.Where(x => x.RoleName != null).Select(x => x.RoleName).Distinct())
            }).ToList();
        }

        public async Task<TmtnUserPushMsgToViewModel> GetPushMsgTosByAsync(string devStoreCode, string userCode)
        {
            var rows = await Table.AsNoTracking().Where(p => p.C_DevStoreCode == devStoreCode && p.C_PushPersonCode == userCode)
                .Select(p => new { p.C_MsgTypeCode, p.C_PushTypeCode }).ToListAsync();
            // Both lists are de-duplicated separately, so pairing is lost: rows (M1,P1), (M1,P2),
            // (M2,P1) give [M1,M2] and [P1,P2]. No rows give empty lists.
            return new TmtnUserPushMsgToViewModel
            {
                DevStoreCode = devStoreCode,
                UserCode = userCode,
                MsgTypeList = rows.Select(p => p.C_MsgTypeCode).Distinct().ToList(),
                PushTypeList = rows.Select(p => p.C_PushTypeCode).Distinct().ToList()
            };
        }

        public async Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel)
        {
            // The type must be an enabled code-detail row matched by code alone; on failure false
            // is returned and pushModel is left untouched.
            var msgType = await DbContext.GetDbSet<TBDM_CodeDetail>().AsNoTracking()
                .FirstOrDefaultAsync(c => c.C_Code == pushModel.C_MsgTypeCode && c.C_Status == "1");
            if (msgType == null) return false;
            // Any setting row of this device with the message type passes, whichever person or
            // push type it names.
            var settings = await Table.AsNoTracking().Where(p => p.C_DevStoreCode == pushModel.C_DevStoreCode).ToListAsync();
            if (!settings.Any(p => p.C_MsgTypeCode == pushModel.C_MsgTypeCode)) return false;

            // A missing device store leaves DevName and DevNumber null. Subject gets the type name
            // only when it is empty.
            var devStore = await DbContext.GetDbSet<TDEV_DevStore>().AsNoTracking().FirstOrDefaultAsync(d => d.C_ID == pushModel.C_DevStoreCode);
            pushModel.DevName = devStore?.C_Name;
            pushModel.DevNumber = devStore?.C_NumberCode;
            if (string.IsNullOrEmpty(pushModel.Subject)) pushModel.Subject = msgType.C_Name;
            return true;
        }

        public async Task<IEnumerable<TSYS_User>> GetPushMsgUserByAsync(string devStoreCode, string msgTypeCode)
        {
            // This stays an unexecuted query so it becomes a subquery. Users match by their ID
            // rendered as text, need status "1", and appear once however many settings name them.
            var persons = Table.Where(p => p.C_DevStoreCode == devStoreCode && p.C_MsgTypeCode == msgTypeCode).Select(p => p.C_PushPersonCode);
            return await DbContext.GetDbSet<TSYS_User>().AsNoTracking()
                .Where(u => u.C_Status == "1" && persons.Contains(u.C_UserID.ToString())).ToListAsync();
        }
    }
}
