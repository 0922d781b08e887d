/*
 * Writes and reads log records (TSYS_Login). CreateOneAsync gives each record a new Guid string
 * id. Only for the operation text "退出系统!" does it fill user name, account number, license code,
 * creator and role from the current claims, the user repository and the user-role repository.
 * GetConditionAsync builds an optional filter, fetches one page sorted on D_CreateOn, and reports
 * the total row count back through the search model. Deletion loads the row first and reports a
 * missing id separately from a failed save.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Repository.SYS.Interface;
using Zentato.Inspection.Service.SYS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.SYS
{
    public class sysLoginService : IsysLoginService
    {
        private readonly IsysLoginRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly ITsysUserRepository _userRepository;
        private readonly ITsysUserRoleRepository _userRoleRepository;
        public sysLoginService(IClaimsAccessor claims, InspectionDbContext sqlDBContext, IsysLoginRepository repository, IMapper mapper,
            ITsysUserRepository userRepository, ITsysUserRoleRepository userRoleRepository)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _userRepository = userRepository;
            _userRoleRepository = userRoleRepository;
        }


        /// <summary>
        /// 增加日志
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateOneAsync(sysLoginViewModel viewModel)
        {
            TSYS_Login content = _mapper.Map<TSYS_Login>(viewModel);
            // The id is generated here, so any id in the view model is replaced.
            content.C_ID = Guid.NewGuid().ToString();
            // The comparison is exact. Any other operation text, even with different punctuation,
            // skips this block and saves only what the mapper copied.
            if (viewModel.C_OperationInfo == "退出系统!")
            {
                Guid userId = _claims.ApiUserId;
                var userEntity=await _userRepository.GetByIdAsync(userId);
                TSYS_User user = userEntity;
                content.C_UserName = _claims.ApiUserName;
                // The account number comes from the user's mobile field, and C_CreateBy holds the
                // user id as a string.
                content.C_AccountNumber = user.C_Mobile;
                content.C_LicenseCode = user.C_LicenseCode;
                content.C_CreateBy = userId.ToString();
                content.D_CreateOn = DateTime.Now;
                // Starting the predicate at true lets And add the user condition on its own.
                var predicate = PredicateBuilder.New<TSYS_UserRole>(true);
                predicate = predicate.And(i => i.C_UserCode.Equals(user.C_UserID));
                var userRoles = await _userRoleRepository.GetByConditionAsync(predicate);
                if (userRoles?.FirstOrDefault() != null)
                {
                    // Only the first user-role row is recorded, so a user with several roles is
                    // logged with one of them.
                    content.C_Role = userRoles.FirstOrDefault().C_RoleCode.ToString();
                }
            }
            _repository.Create(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task<IEnumerable<sysLoginViewModel>> GetConditionAsync(LogInLogSearchModel searchModel)
        {
            // Each filter is added only when its text is non-empty. With both empty, the predicate
            // stays true and every record is eligible for the page.
            var predicate = PredicateBuilder.New<TSYS_Login>(true);
            if (!string.IsNullOrEmpty(searchModel.C_UserName)) predicate = predicate.And(i => i.C_UserName.Contains(searchModel.C_UserName));
            if (!string.IsNullOrEmpty(searchModel.C_AccountNumber)) predicate = predicate.And(i => i.C_AccountNumber.Contains(searchModel.C_AccountNumber));

            // Passes the sort key "-D_CreateOn" and the paging settings from the search model to
            // the repository.
            var list = await _repository.GetPageAsync(predicate, "-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            // TotalCount is written back onto the caller's search model, which is the only way the
            // count leaves this method.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TSYS_Login>, List<sysLoginViewModel>>(list.Rows);
            return dtoList;
        }

        public Task<int> UpdateOneAsync(sysLoginViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        public async Task<sysLoginViewModel> GetByIdAsync(string id)
        {
            TSYS_Login content = await _repository.GetByIdAsync(id);
            return _mapper.Map<sysLoginViewModel>(content);
        }

        public async Task DeleteAsync(string id)
        {
            // Loading first turns a missing id into "没有此数据" instead of a failed save.
            TSYS_Login content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            _repository.Delete(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
    }
}
