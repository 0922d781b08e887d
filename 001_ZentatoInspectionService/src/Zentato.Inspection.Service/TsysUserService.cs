/*
 * Manages system users. It reads user rows through the user repository and maps them to view
 * models with AutoMapper. On create, update, delete and credential changes it stamps audit fields
 * from the current claims before saving. Role assignments live in a separate user-role repository:
 * create and update first save the user, then delete all of that user's role links and add one
 * link per code in RoleCodeList, saving a second time. Every write checks the boolean from
 * SaveAsync and throws a plain Exception with a message when it is false. Deletion is soft: status
 * changes from "1" to "0", and GetByAsync only lists rows with status "1".
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Common;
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
    /// <summary>
    /// 系统用户 域服务类
    /// </summary>
    public class TsysUserService : ITsysUserService
    {
        private readonly ITsysUserRepository _repository;
        private readonly ITsysRoleRepository _tsysRoleRepository;
        private readonly ITsysUserRoleRepository _tsysUserRoleRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, used as the audit user on admin writes and as the target user for
        /// LogOutByAsync, IsNeedAuth and SetOpenId; also supplies Linsence, the fallback license
        /// code for new users.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        public TsysUserService(IClaimsAccessor claims,ITsysUserRepository repository, ITsysRoleRepository tsysRoleRepository, ITsysUserRoleRepository tsysUserRoleRepository, IMapper mapper)
        {
            _repository = repository;
            _tsysRoleRepository = tsysRoleRepository;
            _tsysUserRoleRepository = tsysUserRoleRepository;
            _mapper = mapper;
            _claims = claims;
        }

        public TsysUserViewModel GetUser(TsysUserSearchModel searchUser)
        {
            // The repository does the whole lookup; unlike GetByIdAsync, no role code is added to
            // the result.
            var user = _repository.GetUser(searchUser);
            var userDto = _mapper.Map<TsysUserViewModel>(user);
            return userDto;
        }

       
        public TsysUserDetailViewModel GetUserDetail(LoginModel loginModel)
        {
            // The repository already builds the detail view model, so it is returned without
            // mapping.
            var user = _repository.GetUserDetail(loginModel);
            
            return user;
        }

        public async Task<TsysUserViewModel> GetByIdAsync(Guid id)
        {
            var user = await _repository.GetByIdAsync(id);
            var userDto = _mapper.Map<TsysUserViewModel>(user);
            // Under AutoMapper's default settings a null source maps to null, so a missing user
            // returns here before any role query runs.
            if (userDto == null)
            {
                return null;
            }
            // PredicateBuilder.New(true) starts from an always-true expression, so each And
            // narrows it; here it matches role links whose C_UserCode equals the requested id.
            var predicate = PredicateBuilder.New<TSYS_UserRole>(true);
            predicate = predicate.And(i => i.C_UserCode.Equals(id));
            var userRoles = await _tsysUserRoleRepository.GetByConditionAsync(predicate);
            // Only one role is reported: if a user has several links, the first row the repository
            // returns supplies UserRole.
            var userRole = userRoles.FirstOrDefault();
            if (userRole == null)
            {
                return userDto;
            }
            else
            {
                userDto.UserRole = userRoles.FirstOrDefault().C_RoleCode;
            }
            return userDto;
        }

        public async Task<TsysUserViewModel> GetByMobileAsync(string mobile)
        {
            // Several users may share a mobile number; only the first returned row is used, and
            // the null-conditional covers a null result from the repository.
            var usermodel = await _repository.GetByConditionAsync(t => t.C_Mobile == mobile);
            var user = usermodel?.FirstOrDefault();
            var userDto = _mapper.Map<TsysUserViewModel>(user);
            if (userDto == null)
            {
                return null;
            }
            var predicate = PredicateBuilder.New<TSYS_UserRole>(true);
            // The link query uses the found entity's C_UserID, because this method is given only a
            // mobile number.
            predicate = predicate.And(i => i.C_UserCode.Equals(user.C_UserID));
            var userRoles = await _tsysUserRoleRepository.GetByConditionAsync(predicate);
            var userRole = userRoles.FirstOrDefault();
            if (userRole == null)
            {
                return userDto;
            }
            else
            {
                userDto.UserRole = userRoles.FirstOrDefault().C_RoleCode;
            }
            return userDto;
        }

        /// <summary>
        /// 根据userId获取详细信息（包含组织和角色信息）
        /// </summary>
        public async Task<TsysUserDetailWithOrgRoleViewModel> GetByUserIdAsync(Guid userId)
        {
            // Reuses the name search, filtered by this user id with paging turned off; it returns
            // the first row, or null when the list or its rows are missing.
            var pagedList = await _repository.GetByNameAsync(new TsysUserSearchByNameModel { G_UserId = userId, IsPagination = false });
            return pagedList?.Rows?.FirstOrDefault();
        }

        /// <summary>
        /// 添加一个系统用户
        /// </summary>
        public async Task CreateOneAsync(TsysUserCreateViewModel viewModel)
        {
            #region 合理性验证

            // Validation runs before any entity is built or saved, so anything it rejects leaves
            // the database untouched.
            _repository.CheckUser(viewModel);

            #endregion
            //使用automapper将viewmodel转为实体
            var user = _mapper.Map<TSYS_User>(viewModel);
            // The new id also becomes the user name in string form, so each created user name is
            // unique.
            user.C_UserID = Guid.NewGuid();
            user.C_UserName = user.C_UserID.ToString();
            user.C_IDNum = GenerateHelper.generate();
            // A license code supplied in the view model is kept; only a null value falls back to
            // the caller's license from the claims.
            user.C_LicenseCode = user.C_LicenseCode ?? _claims.Linsence;
            // The default password comes from the configuration key User:DefaultPassword, then is
            // encrypted and lower-cased; ResetPasswordAsync uses the same expression, so both
            // store the same value.
            user.C_Password = EncryptUtil.Encrypt(HelperSettings.Get("User:DefaultPassword")).ToLower();
            user.C_CreateBy = _claims.ApiUserId;
            user.D_CreateOn = DateTime.Now;
            // Status "1" marks an active user; GetByAsync filters on it and DeleteAsync sets "0".
            user.C_Status = "1";
            _repository.Create(user);
            // The user row is saved before any role rows refer to its id; if this save fails, no
            // roles are written.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建用户失败");
            }

            // A freshly generated id normally has no links to delete; this step makes role writing
            // match UpdateUserAsync exactly.
            await _tsysUserRoleRepository.DeleteByUserIdAsync(user.C_UserID);
            //初始化用户的角色信息
            foreach (var roleId in viewModel.RoleCodeList)
            {
                // One link per code: an empty RoleCodeList leaves the user with no roles, and a
                // repeated code produces repeated links.
                TSYS_UserRole userRole = new TSYS_UserRole() { C_UserCode = user.C_UserID, C_RoleCode = roleId, C_CreateBy = _claims.ApiUserId, D_CreateOn = DateTime.Now };
                _tsysUserRoleRepository.Create(userRole);
            }
            // If this second save fails, the user row from the first save remains without its
            // roles.
            result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建用户角色失败");
            }
        }

        /// <summary>
        /// 获取所有用户
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TsysUserViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            var userDtoList = _mapper.Map<IEnumerable<TsysUserViewModel>>(pagedList);
            // ToList runs the mapped sequence once, so callers receive a materialized list.
            return userDtoList.ToList();
        }

        #region 用不上

        /// <summary>
        /// 根据手机号判断系统用户是否存在
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public async Task<bool> IsExistByMobileAsync(string mobile)
        {
            var usermodel = await _repository.GetByConditionAsync(t => t.C_Mobile == mobile);

            // True for any row with that mobile number, whatever its status, because the condition
            // tests only C_Mobile.
            if (usermodel != null && usermodel.Count() > 0)
            {
                return true;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// 删除一个系统用户
        /// </summary>
        /// <param name="id"></param>
        public async Task DeleteAsync(Guid id)
        {
            var user = await _repository.GetByIdAsync(id);
            if (user == null)
            {
                throw new Exception("没有此用户");
            }
            // Soft delete: the row stays and only its status and update stamps change.
            user.C_Status = "0";
            user.C_LastUpdatedBy = _claims.ApiUserId;
            user.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(user);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除用户失败");
            }
        }

        /// <summary>
        /// 更新用户openid
        /// </summary>
        /// <param name="id"></param>
        /// <param name="openId"></param>
        /// <returns></returns>
        public async Task UpdateUserOpenIdAsync(Guid id, string openId)
        {
            var user = await _repository.GetByIdAsync(id);
            if (user == null)
            {
                throw new Exception("没有此用户");
            }
            // The openId is stored in C_WechatID; this path does not change the update stamps.
            user.C_WechatID = openId;
            _repository.Update(user);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// 更新用户信息（管理员操作）
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateUser"></param>
        /// <returns></returns>
        public async Task UpdateUserAsync(Guid id, TsysUserUpdateViewModel updateUser)
        {
            var user = await _repository.GetByIdAsync(id);
            if (user == null)
            {
                throw new Exception("没有此用户");
            }
            user.C_LastUpdatedBy = _claims.ApiUserId;
            user.D_LastUpdatedOn = DateTime.Now;
            // The non-generic Map copies updateUser onto the loaded entity in place, after the
            // update stamps are set, so the same tracked object is passed to Update.
            _mapper.Map(updateUser, user, typeof(TsysUserUpdateViewModel), typeof(TSYS_User));
            _repository.Update(user);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新用户失败");
            }

            // Roles are replaced as a set: all existing links are removed and the list is rebuilt
            // from RoleCodeList; for example, roles {A,B} updated with [B,C] end as {B,C}.
            await _tsysUserRoleRepository.DeleteByUserIdAsync(user.C_UserID);
            //初始化用户的角色信息
            foreach (var roleId in updateUser.RoleCodeList)
            {
                TSYS_UserRole userRole = new TSYS_UserRole() { C_UserCode = user.C_UserID, C_RoleCode = roleId, C_CreateBy = _claims.ApiUserId, D_CreateOn = DateTime.Now };
                _tsysUserRoleRepository.Create(userRole);
            }
            // As in create, a failure here leaves the user fields saved but the role links already
            // deleted and not rebuilt.
            result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新用户角色失败");
            }
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public async Task ChangePasswordAsync(Guid id, ChangePasswordModel passwordModel)
        {
            // Both new-password entries must match before anything is loaded or changed.
            if (passwordModel.NewPassWordFrist != passwordModel.NewPassWordTwo) throw new Exception("两次输入新密码不一致");
            var user = await _repository.GetByIdAsync(id);
            if (user == null)
                throw new Exception("没有此用户");

            // The old password is lower-cased before comparison because stored values written by
            // create and reset are lower-cased; for example, "ABC123" is compared as "abc123".
            if (passwordModel.OldPassWord.ToLower() != user.C_Password)
                throw new Exception("旧密码不正确");
            // The user changing their own password is recorded as the updater, rather than the
            // claims user used by the admin paths.
            user.C_LastUpdatedBy = id;
            user.D_LastUpdatedOn = DateTime.Now;
            // The new password is stored exactly as supplied.
            user.C_Password = passwordModel.NewPassWordFrist;
            _repository.Update(user);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新用户失败");
            }
            // When the old password equals this fixed literal, a notification email is sent. This
            // happens only after the save succeeds, so an email failure throws even though the new
            // password is already stored.
            if (passwordModel.OldPassWord.ToLower() == "e1eaefff2b0db057ead93db2a5259b52")
            {
                // The HTML body lists the time of the change, the user's name and the user's
                // mobile number.
                var msg = "<p><td> 时间:</td> " + DateTime.Now.ToString() +
                    "</p><p><td> 修改人:</td> " + user.C_Name +
                    "</p><p><td> 修改手机号:</td> " + user.C_Mobile + "</p>";
                bool bols = EmailHelper.SendEmail("admin@mail.example", "用户", "用户修改密码", msg);
                if (!bols)
                {
                    // The message tells the caller that the password change succeeded and only the
                    // email failed.
                    throw new Exception("用户密码修改成功，邮件发送失败");
                }
            }


        }

        /// <summary>
        /// 重置登录密码
        /// </summary>
        public async Task ResetPasswordAsync(Guid id)
        {
            var user = await _repository.GetByIdAsync(id);
            if (user == null)
                throw new Exception("没有此用户");

            // An admin reset records the claims user as updater.
            user.C_LastUpdatedBy = _claims.ApiUserId;
            user.D_LastUpdatedOn = DateTime.Now;

            // Matches the initial password set in CreateOneAsync.
            user.C_Password = EncryptUtil.Encrypt(HelperSettings.Get("User:DefaultPassword")).ToLower();
            //重置微信openid
            user.C_WechatID = string.Empty;

            // Because C_WechatID is cleared, any later binding must set it again, as
            // UpdateUserOpenIdAsync does.
            _repository.Update(user);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新用户失败");
            }
        }

        /// <summary>
        /// 根据条件获取全部,带分页
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<List<TsysUserViewModel>> GetByAsync(TsysUserSearchModel searchModel)
        {

            var predicate = PredicateBuilder.New<TSYS_User>(true);
            // Only active rows (status "1") are listed, so soft-deleted users never appear.
            predicate = predicate.And(i => i.C_Status.Equals("1"));
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_Mobile))
                predicate = predicate.And(i => i.C_Mobile.Equals(searchModel.C_Mobile));

            // Guid.Empty means no organization filter, so the organization condition is added only
            // when a real code is given.
            if (!searchModel.G_OrganizeCode.Equals(Guid.Empty))
            {
                predicate = predicate.And(i => i.C_OrgCode.Equals(searchModel.G_OrganizeCode));
            }

            // The sort string and paging flags are passed through; with IsPagination false,
            // PageIndex and PageSize are left for the repository to interpret.
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn",
                searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            // The total row count is written back into the caller's search model, which serves as
            // an output as well as input.
            searchModel.TotalCount = list.Totals;
            var userDtoList = _mapper.Map<List<TsysUserViewModel>>(list.Rows);
            return userDtoList;
        }

        /// <summary>
        /// 根据条件获取全部,带分页
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<List<TsysUserDetailWithOrgRoleViewModel>> GetByNameAsync(TsysUserSearchByNameModel searchModel)
        {
            var pagedList = await _repository.GetByNameAsync(searchModel);
            // A null result from the repository gives a TotalCount of 0 and a null return value.
            searchModel.TotalCount = pagedList == null ? 0 : pagedList.Totals;
            return pagedList?.Rows;
        }

        /// <summary>
        /// 根据门店编码获取用户
        /// </summary>
        /// <param name="storeCode"></param>
        public async Task<IEnumerable<TsysUserViewModel>> GetByStoreCodeAsync(string storeCode)
        {
            var users = await _repository.GetByStoreCodeAsync(storeCode);
            var userDtos = _mapper.Map<IEnumerable<TsysUserViewModel>>(users);
            return userDtos;
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="loginModel"></param>
        /// <returns></returns>
        public async Task<TsysUserViewModel> LoginByAsync(LoginModel loginModel)
        {
            // The repository checks the credentials; when nothing matches, the mapping of null
            // yields null.
            var user = await _repository.LoginByAsync(loginModel);
            var userDto = _mapper.Map<TsysUserViewModel>(user);     
            return userDto;
        }

        /// <summary>
        /// 用户登录获取详情
        /// </summary>
        /// <param name="loginModel"></param>
        /// <returns></returns>
        public async Task<TsysUserDetailViewModel> GetUserDetailByAsync(LoginModel loginModel)
        {
            // The repository builds the detail model directly, so no mapping is needed.
            var user = await _repository.GetUserDetailByAsync(loginModel);

            return user;
        }

        /// <summary>
        /// 小程序退出
        /// </summary>
        /// <returns></returns>
        public async Task LogOutByAsync()
        {
            // The current user is taken from the claims, not from a parameter.
            var user = await _repository.GetByIdAsync(_claims.ApiUserId);
            if (user == null) throw new Exception("退出失败");
            user.C_WechatID = null;
            // Clearing both WeChat identifiers makes IsNeedAuth return true until SetOpenId stores
            // a new value.
            user.C_WxopenID = null;
            _repository.Update(user);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新用户失败");
            }
        }

        /// <summary>
        /// 判断当前用户是否需要授权openid(退出登录后需要重新授权）
        /// </summary>
        /// <returns></returns>
        public async Task<bool> IsNeedAuth()
        {
            var user = await _repository.GetByIdAsync(_claims.ApiUserId);
            if (user == null) throw new Exception("获取用户失败");
            // Both null and empty count as not authorized.
            if (string.IsNullOrEmpty(user.C_WxopenID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Stores openId in C_WxopenID for the claims user; IsNeedAuth then returns false for any
        /// non-empty value. The return is always true, because a failed save throws instead.
        /// </summary>
        public async Task<bool> SetOpenId(string openId)
        {
            var user = await _repository.GetByIdAsync(_claims.ApiUserId);
            if (user == null) throw new Exception("获取用户失败");
            user.C_WxopenID = openId;
            _repository.Update(user);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新用户失败");
            }
            return result;
        }

        /// <summary>
        /// Maps the general view model to the create model and reuses the full create path,
        /// including validation and role setup from the mapped RoleCodeList.
        /// </summary>
        public Task CreateOneAsync(TsysUserViewModel viewModel) => CreateOneAsync(_mapper.Map<TsysUserCreateViewModel>(viewModel));

        /// <summary>
        /// Generic update is not offered here: every call throws NotSupportedException, so callers
        /// use UpdateUserAsync and the specific setters.
        /// </summary>
        public Task<int> UpdateOneAsync(TsysUserViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every call throws NotSupportedException; IsExistByMobileAsync is the existence check
        /// this service implements.
        /// </summary>
        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every call throws NotSupportedException, since conditions here are expressed over the
        /// view model type rather than the entity.
        /// </summary>
        public Task<IEnumerable<TsysUserViewModel>> GetByConditionAsync(Expression<Func<TsysUserViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
