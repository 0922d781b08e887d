/*
 * Stores and maintains push-message settings, where each row links a device store code, a push
 * person, a message type and a push type, and sends WeChat notifications built from those
 * settings. Writes stamp every new row with a fresh GUID string, the API user id from the claims
 * accessor and the local time before handing it to the repository. Single-row changes follow a
 * fixed order of find, change, save, and throw if the save reports failure. Bulk writes replace
 * existing rows by deleting first and then inserting. Filtered reads build a LinqKit predicate
 * from whichever search fields are non-empty and write the total row count back onto the search
 * model.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 消息推送人员设置
    /// </summary>
    public class TmtnPushMsgToService : ITmtnPushMsgToService
    {
        /// <summary>
        /// Repository for the setting rows; it also answers the user and alarm lookups and performs
        /// the save in PushMsgAsync.
        /// </summary>
        private readonly ITmtnPushMsgToRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly IHttpClientFactory _httpClientFactory;
        /// <summary>
        /// Used only in PushMsgAsync to record the outcome of a manual push.
        /// </summary>
        private readonly ITmtnPushMsgResultRepository _tmtnPushMsgResultRepository;
      
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="claims"></param>
        /// <param name="httpClientFactory"></param>
        /// <param name="repository"></param>
        /// <param name="tmtnPushMsgResultRepository"></param>
        /// <param name="mapper"></param>
        public TmtnPushMsgToService(IClaimsAccessor claims,
                                             IHttpClientFactory httpClientFactory,
                                             ITmtnPushMsgToRepository repository,
                                             ITmtnPushMsgResultRepository tmtnPushMsgResultRepository,
                                             IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _httpClientFactory = httpClientFactory;
            _tmtnPushMsgResultRepository = tmtnPushMsgResultRepository;
        }
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TmtnPushMsgToViewModel viewModel)
        {
            // The GUID id, creator and creation time are set after mapping, so any values the view
            // model carried for them are replaced.
            var content = _mapper.Map<TMTN_PushMsgTo>(viewModel);
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            _repository.Create(content);
            // SaveAsync returns a flag, and false is turned into an exception so callers never get
            // a silent no-op.
            var result = await _repository.SaveAsync();
            if (result)
            {

            }
            else
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        /// 批量insert
        /// </summary>
        /// <param name="viewModelList"></param>
        /// <returns></returns>
        public async Task CreatePushMsgToListAsync(IEnumerable<TmtnPushMsgToViewModel> viewModelList)
        {
            // The store code is read from the first item only, so the list must not be empty.
            // Every existing row for that store is selected for removal, even if later items name
            // other stores.
            var itemList = await _repository.GetByConditionAsync(C => C.C_DevStoreCode == viewModelList.FirstOrDefault().C_DevStoreCode);
            // Removal comes before insertion so that the new list fully replaces the store's old
            // settings rather than adding to them.
            var bResult = await _repository.RemoveRangeAsync(itemList);
            var contentList = _mapper.Map<IEnumerable<TMTN_PushMsgTo>>(viewModelList);
            foreach (var item in contentList)
            {
                // Each mapped row gets its own GUID and the same creator, with a timestamp read
                // per row.
                item.C_ID = Guid.NewGuid().ToString();
                item.C_CreateBy = _claims.ApiUserId;
                item.D_CreateOn = DateTime.Now;
            }
            var result = await _repository.CreateRangeAsync(contentList);
            // CreateRangeAsync returns a count, and zero inserted rows, including an empty input
            // list, is reported as a failure.
            if (result > 0)
            {

            }
            else
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        /// 批量插入
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public async Task CreatePushMsgToHaveListAsync(TmtnPushMsgToListCreateModel content)
        {
            //删除该设备下此推送人的所有推送设置
            await _repository.DeleteByDevPersonIdAsync(content.C_DevStoreCode, content.C_PushPersonCode);
            //删除后重新插入
            IList<TMTN_PushMsgTo> pushMsgToList = new List<TMTN_PushMsgTo>();
            // Builds the cross product of message types and push types for one device and person.
            // For example, 2 message types and 3 push types give 6 rows. If either list is empty,
            // no rows are built after the delete, which leaves the person with no settings for
            // that device.
            foreach (string typeItem in content.MsgTypeCodeList)
            {
                foreach (string pushItem in content.PushTypeCodeList)
                {
                    TMTN_PushMsgTo pushMsgTo = new TMTN_PushMsgTo();
                    pushMsgTo.C_ID = Guid.NewGuid().ToString();
                    pushMsgTo.C_CreateBy = _claims.ApiUserId;
                    pushMsgTo.D_CreateOn = DateTime.Now;
                    pushMsgTo.C_DevStoreCode = content.C_DevStoreCode;
                    pushMsgTo.C_PushPersonCode = content.C_PushPersonCode;
                    pushMsgTo.C_MsgTypeCode = typeItem;
                    pushMsgTo.C_PushTypeCode = pushItem;
                    pushMsgToList.Add(pushMsgTo);
                }
            }
            // Insertion runs only after the delete above has finished, because both target the
            // same device and person.
            var result = await _repository.CreateRangeAsync(pushMsgToList);

        }
        /// <summary>
        /// 根据设备id和推送人删除数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<bool> DeleteByDevPersonIdAsync(TmtnPushMsgToListDelete model)
        {
            // The person codes are joined with a quote-comma-quote separator. For example,
            // ["A","B"] becomes A','B, and the repository receives this as a single string.
            string pushPersonStr = String.Join("','", model.pushPersonList);
            var result = await _repository.DeleteByDevPersonIdMultipleAsync(model.C_DevStoreCode,pushPersonStr);
            
            // True only when at least one row was deleted, so a call that matches nothing returns
            // false instead of throwing.
            return result > 0;
        }
        /// <summary>
        /// 根据id删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            // The Guid is passed as a string because row ids are stored as GUID strings (see
            // CreateOneAsync).
            var content = await _repository.GetByIdAsync(id.ToString());
            if (content == null)
            {
                // A missing row raises an exception instead of being treated as already deleted.
                throw new Exception("数据库中没有此数据");
            }

            _repository.Delete(content);
            var result = await _repository.SaveAsync();

            if (result)
            {

            }
            else
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// 根据   删除数据
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public async Task DeleteAsync(string code)
        {
            // Unlike the Guid overload, this matches C_ID with a condition query and accepts any
            // string, not only one that parses as a Guid.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            // Ids are generated as unique GUIDs, so at most one match is expected, and only the
            // first is used.
            TMTN_PushMsgTo content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            _repository.Delete(content);
            var result = await _repository.SaveAsync();

            if (result)
            {

            }
            else
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnPushMsgToViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // The whole table is loaded and mapped with no filter or paging, so the cost grows
            // with the row count.
            var contentDtoList = _mapper.Map<IEnumerable<TmtnPushMsgToViewModel>>(pagedList.ToList());
            return contentDtoList.ToList(); ;

        }
        /// <summary>
        /// 带条件获取所有
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnPushMsgToViewModel>> GetConditionAsync(TmtnPushMsgToSearchModel searchModel)
        {
            // Starting from a true predicate means that with no filled-in fields, every row
            // matches. Each non-empty field adds an AND clause, so two filled fields require both
            // to match.
            var predicate = PredicateBuilder.New<TMTN_PushMsgTo>(true);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                predicate = predicate.And(i => i.C_DevStoreCode.Equals(searchModel.C_DevStoreCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            if (!string.IsNullOrEmpty(searchModel.C_PushPersonCode))
                predicate = predicate.And(i => i.C_PushPersonCode.Equals(searchModel.C_PushPersonCode));
            if (!string.IsNullOrEmpty(searchModel.C_MsgTypeCode))
                predicate = predicate.And(i => i.C_MsgTypeCode.Equals(searchModel.C_MsgTypeCode));
            if (!string.IsNullOrEmpty(searchModel.C_PushTypeCode))
                predicate = predicate.And(i => i.C_PushTypeCode.Equals(searchModel.C_PushTypeCode));
            // The sort string lists store code, then creation time with a minus prefix. Paging
            // settings come straight from the search model.
            var list = await _repository.GetPageAsync(predicate, "C_DevStoreCode,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            // The search model is changed as a side effect, so callers read the total count from
            // the object they passed in.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TMTN_PushMsgTo>, List<TmtnPushMsgToViewModel>>(list.Rows);
            return dtoList;
        }
        /// <summary>
        /// 获取推送报警
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnPushMsgToViewModel>> GetPushMsgToHaveListAsync(TmtnPushMsgToSearchModel searchModel)
        {
            // Uses the same filter, sort and paging as GetConditionAsync, so both methods return
            // the same rows for the same search model.
            var predicate = PredicateBuilder.New<TMTN_PushMsgTo>(true);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                predicate = predicate.And(i => i.C_DevStoreCode.Equals(searchModel.C_DevStoreCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            if (!string.IsNullOrEmpty(searchModel.C_PushPersonCode))
                predicate = predicate.And(i => i.C_PushPersonCode.Equals(searchModel.C_PushPersonCode));
            if (!string.IsNullOrEmpty(searchModel.C_MsgTypeCode))
                predicate = predicate.And(i => i.C_MsgTypeCode.Equals(searchModel.C_MsgTypeCode));
            if (!string.IsNullOrEmpty(searchModel.C_PushTypeCode))
                predicate = predicate.And(i => i.C_PushTypeCode.Equals(searchModel.C_PushTypeCode));
            var list = await _repository.GetPageAsync(predicate, "C_DevStoreCode,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TMTN_PushMsgTo>, List<TmtnPushMsgToViewModel>>(list.Rows);
            return dtoList;
        }
        /// <summary>
        /// 根据id获取所有
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TmtnPushMsgToViewModel> GetByIdAsync(Guid id)
        {
            // The found row, or whatever GetByIdAsync returns when nothing matches, is passed
            // straight to the mapper, and no exception is raised here for a missing id.
            var content = await _repository.GetByIdAsync(id.ToString());
            var contentDto = _mapper.Map<TmtnPushMsgToViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// 根据  更新
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(string code, TmtnPushMsgToUpdateModel updateModel)
        {
            // Looks up the row by id string in the same way as DeleteAsync(string).
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TMTN_PushMsgTo content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // Maps onto the existing entity, so only members the mapping covers are overwritten,
            // and the id and creation fields stay as loaded unless the mapping sets them.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();

            if (result)
            {

            }
            else
            {
                throw new Exception("更新失败");
            }
        }

        #region 推送消息
        /// <summary>
        /// 获取可用于推送的人员名单
        /// </summary>
        /// <param name="devStoreCode">设备id</param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnPushMsgToUserViewModel>> GetPushMsgToUsersByAsync(string devStoreCode)
        {
            // A plain pass-through; the selection of eligible users happens in the repository.
            var users = await _repository.GetPushMsgToUsersByAsync(devStoreCode);

            return users;
        }

        /// <summary>
        /// 获取人员推送的设备和报警类型
        /// </summary>
        /// <param name="devStoreCode">设备id</param>
        /// <param name="userCode"></param>
        /// <returns></returns>
        public async Task<TmtnUserPushMsgToViewModel> GetPushMsgTosByAsync(string devStoreCode, string userCode)
        {
            // A plain pass-through returning the repository's combined view of one user's settings
            // for the device.
            TmtnUserPushMsgToViewModel conten = await _repository.GetPushMsgTosByAsync(devStoreCode, userCode);

            return conten;
        }

        /// <summary>
        ///  获取推送报警(报警,离线使用)参数(被动推送)
        /// （1. 是否存在报警类型。  2. 是否开启推送设置。 3. 报警类型是否开启 ）
        /// （1. 获取报警通知人员名称。 2.推送报警类型。）
        /// </summary>
        /// <param name="pushModel"></param>
        public async Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel)
        {
            // Returns the repository's verdict unchanged. All checks and recipient lookups for
            // alarm pushes happen there.
            bool conten = await _repository.PushAlarmMsgAsync(pushModel);
            return conten;
        }

        /// <summary>
        ///微信主动推送（管理员主动推送消息）
        /// </summary>
        /// <param name="devStoreCode"></param>
        /// <param name="msgTypeCode"></param>
        /// <param name="createModel"></param>
        public async Task PushMsgAsync(string devStoreCode, string  msgTypeCode,TmtnPushMsgResultCreateModel createModel)
        {
            // Recipients are the users configured for this device and message type.
            var users = await _repository.GetPushMsgUserByAsync(devStoreCode, msgTypeCode);
            //推送模板
            var msg = new
            {
                thing1 = new
                {
                    value = "niu"
                },
                time2 = new
                {
                    value = DateTime.Now.ToString("yyyy-MM-dd HH:mm")
                },
                thing5= new
                {
                    value = "异常"
                },
                thing3 = new
                {
                    value = "大门损坏"
                }, remark = new
                {
                    value = "msg"
                }
            };
            // Users without a WeChat id are dropped. Only null is excluded, so an empty string
            // would still be sent.
            var userlist=users.Where(x => x.C_WechatID!=null).Select(x=>x.C_WechatID).ToList();
            // The helper is created per call from the injected factory and is not stored in a
            // field.
            var webHelper = new WeChatHelper(_httpClientFactory);
            // The template holds fixed text in every field except time2, which carries the current
            // time as year-month-day hour:minute, for example 2024-05-01 09:30.
            webHelper.PushMessageToUser(userlist, msg, null);

            //插入消息推送结果
            var content = _mapper.Map<TMTN_PushMsgResult>(createModel);
            // The result record gets the same GUID, creator and timestamp stamping as setting
            // rows.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // The status is set to "1" for each record written here.
            content.C_Status= "1";
            _tmtnPushMsgResultRepository.Create(content);
            // The save goes through _repository while the record was added through
            // _tmtnPushMsgResultRepository. A false result throws, and so does a failed write of
            // the result record.
            var result = await _repository.SaveAsync();
            if (result)
            {

            }
            else
            {
                throw new Exception("创建失败");
            }
        }

        #endregion

        #region 接口函数，无用

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        public Task<int> UpdateOneAsync(TmtnPushMsgToViewModel viewModel, params string[] fields)
        {
            // Any call throws NotSupportedException.
            throw new NotSupportedException();
        }
        /// <summary>
        /// 根据id判断是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Task<bool> IsExistAsync(Guid id)
        {
            // Any call throws NotSupportedException; callers needing an existence check can use
            // GetByIdAsync instead.
            throw new NotSupportedException();
        }
        /// <summary>
        /// 带条件获取所有
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public Task<IEnumerable<TmtnPushMsgToViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TmtnPushMsgToViewModel, bool>> expression)
        {
            // Any call throws NotSupportedException, and filtering is done through
            // GetConditionAsync with TmtnPushMsgToSearchModel.
            throw new NotSupportedException();
        }


        /// <summary>
        /// This overload takes an area update model and throws NotSupportedException. Overload
        /// resolution picks it only when the argument has that type.
        /// </summary>
        public Task UpdateAsync(string code, TpntAreaUpdateModel updateModel)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Throws NotSupportedException; the overload with TmtnPushMsgToSearchModel does the real
        /// filtering.
        /// </summary>
        public Task<IEnumerable<TmtnPushMsgToViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
