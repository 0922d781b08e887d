/*
 * Manages a two-level code library made of main rows (TBDM_CodeMain) keyed by C_Code and detail
 * rows (TBDM_CodeDetail) that point to a main row through C_MainCode. Queries build a LinqKit
 * predicate from the search model, pass it to the repository's paged query and write the total
 * count back into the search model. Creates reject a C_Code that already exists and stamp the
 * creator, the time and status "1". Deleting a main row first removes its detail rows, while
 * disabling a detail row sets its status to "0" so that the default queries stop returning it.
 * Every write reports failure by throwing an exception.
 */
#region

using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

#endregion

namespace Zentato.Inspection.Service;

public class TbdmCodeService : ITbdmCodeService
{
    private readonly ITbdmCodeRepository _repository;
    private readonly ITbdmCodeDetailRepository _codeDetailrepository;

    private readonly IMapper _mapper;

    private readonly IClaimsAccessor _claims;
    private readonly IUnitOfWork _unitOfWork;

    public TbdmCodeService(
        IClaimsAccessor claims,
        ITbdmCodeRepository repository,
        ITbdmCodeDetailRepository codeDetailrepository,
        IMapper mapper, IUnitOfWork unitOfWork
    )
    {
        _repository = repository;
        _codeDetailrepository = codeDetailrepository;
        _mapper = mapper;
        _claims = claims;
        _unitOfWork = unitOfWork;
    }

    /// <summary>
    /// Delegates to the repository's GetProvListTreeAsync; any tree building happens there.
    /// </summary>
    public async Task<List<TbdmCodeViewModel>> GetCodeListTreeAsync()
    {
        return await _repository.GetProvListTreeAsync();
    }

    /// <summary>
    /// 获取编码库信息
    /// </summary>
    /// <param name="searchModel"></param>
    /// <returns></returns>
    public async Task<IEnumerable<TbdmDetailCode>> GetConditionDetailAsync(TbdmCodeSearchModel searchModel)
    {
        // Starting from a true predicate means each And only narrows the result, so with no
        // filters set every row matches.
        var predicate = PredicateBuilder.New<TBDM_CodeDetail>(true);

        // Status filter: a null or empty value keeps only status "1" rows, "all" adds no status
        // condition, and any other value must match exactly; for example, "0" returns just the
        // disabled rows.
        if (!string.IsNullOrEmpty(searchModel.C_Status))
        {
            if(searchModel.C_Status == "all")
            {

            }
            else predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
        }
        else predicate = predicate.And(i => i.C_Status.Equals("1"));

        // Main code and code must match exactly, while name is a substring match. For example,
        // C_MainCode "A" with an empty status gives C_Status == "1" AND C_MainCode == "A".
        if (!string.IsNullOrEmpty(searchModel.C_MainCode)) predicate = predicate.And(i => i.C_MainCode.Equals(searchModel.C_MainCode));
        if (!string.IsNullOrEmpty(searchModel.C_Code)) predicate = predicate.And(i => i.C_Code.Equals(searchModel.C_Code));
        if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));

        // The sort string and the paging settings are passed through unchanged; how they are
        // applied is decided by the repository.
        var list = await _codeDetailrepository.GetPageAsync(
             predicate,
            "I_Sort,-D_CreateOn",
            searchModel.IsPagination,
            searchModel.PageIndex,
            searchModel.PageSize
        );
        // TotalCount is written back into the caller's search model, so after awaiting, the caller
        // reads the total from its own object.
        searchModel.TotalCount = list.Totals;
        var dtoList = _mapper.Map<List<TbdmDetailCode>>(list.Rows);
        return dtoList;
    }


    /// <summary>
    /// 获取编码库主表信息
    /// </summary>
    /// <param name="searchModel"></param>
    /// <returns></returns>
    public async Task<IEnumerable<TbdmCodeViewModel>> GetConditionAsync(TbdmCodeSearchModel searchModel)
    {
        // Same status, code and name rules as GetConditionDetailAsync, applied to main rows, with
        // no main-code filter.
        var predicate = PredicateBuilder.New<TBDM_CodeMain>(true);


        if (!string.IsNullOrEmpty(searchModel.C_Status))
        {
            if (searchModel.C_Status == "all")
            {
            }
            else predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
        }
        else predicate = predicate.And(i => i.C_Status.Equals("1"));

        if (!string.IsNullOrEmpty(searchModel.C_Code)) predicate = predicate.And(i => i.C_Code.Equals(searchModel.C_Code));
        if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));


        var list = await _repository.GetPageAsync(
             predicate,
            "I_Sort,-D_CreateOn",
            searchModel.IsPagination,
            searchModel.PageIndex,
            searchModel.PageSize
        );
        searchModel.TotalCount = list.Totals;
        var dtoList = _mapper.Map<List<TbdmCodeViewModel>>(list.Rows);
        return dtoList;
    }

    /// <summary>
    /// 创建编码库主表信息
    /// </summary>
    /// <param name="viewModel"></param>
    /// <returns></returns>
    public async Task CreateOneAsync(TbdmCodeViewModel viewModel)
    {
        // The duplicate check compares C_Code against every main row, disabled ones included,
        // because no status condition is applied.
        var info = await _repository.GetByConditionAsync(t => t.C_Code == viewModel.C_Code);
        if (info != null && info.Count() > 0)
        {
            throw new Exception($"“{viewModel.C_Code}”编号已经存在");
        }
        var content = _mapper.Map<TBDM_CodeMain>(viewModel);
        // The creator comes from the current claims and the creation time is local server time;
        // status is forced to "1" whatever the view model holds.
        content.C_CreateBy = _claims.ApiUserId;
        content.D_CreateOn = DateTime.Now;
        content.C_Status = "1";
        _repository.Create(content);
        var result = await _repository.SaveAsync();
        if (!result)
        {
            throw new Exception("创建失败");
        }
    }


    /// <summary>
    /// 创建编码库明细信息
    /// </summary>
    /// <param name="viewModel"></param>
    /// <returns></returns>
    public async Task CreateDetailAsync(TbdmCodeDetailCreateModel viewModel)
    {
        // Uniqueness is checked across all detail rows, not only those under the same C_MainCode,
        // so a detail code cannot be reused under another main code.
        var detail = await _codeDetailrepository.GetByConditionAsync(t => t.C_Code == viewModel.C_Code);
        if (detail != null && detail.Count() > 0)
        {
            throw new Exception($"“{viewModel.C_Code}”编号已经存在");
        }
        var content = _mapper.Map<TBDM_CodeDetail>(viewModel);
        content.C_CreateBy = _claims.ApiUserId;
        content.D_CreateOn = DateTime.Now;
        content.C_Status = "1";
        _codeDetailrepository.Create(content);
        var result = await _codeDetailrepository.SaveAsync();
        if (!result)
        {
            throw new Exception("创建失败");
        }
    }

    /// <summary>
    /// 删除一条数据(物理删除)
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task DeleteAsync(string id)
    {
        bool result = false;
        var content = await _repository.GetByIdAsync(id);
        if (content == null)
        {
            throw new Exception("数据库中没有此数据");
        }
        // Detail rows are found by the main row's C_Code, not by its id, and they are removed
        // before the main row.
        var detail = await _codeDetailrepository.GetByConditionAsync(t => t.C_MainCode == content.C_Code);
        if (detail != null && detail.Count() > 0)
        {
            // RemoveRangeAsync returns an affected-row count; zero counts as failure, and the main
            // row is then not removed.
            result = await _codeDetailrepository.RemoveRangeAsync(detail)>0;
        }
        else
        {
            // With no detail rows there is nothing to remove, so the main-row delete goes ahead.
            result = true;
        }
        if (result)
        {
            // The main row is removed only after its details; an affected-row count of zero is
            // reported as failure.
            result = await _repository.RemoveAsync(content)>0;
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        else
        {
            throw new Exception("删除失败");
        }
    }


    /// <summary>
    /// 删除一条数据detail(物理删除)
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task DeleteDetailAsync(string id)
    {
        // Removes a single detail row and leaves its main row untouched.
        var content = await _codeDetailrepository.GetByIdAsync(id);
        if (content == null)
        {
            throw new Exception("数据库中没有此数据");
        }
        var result = await _codeDetailrepository.RemoveAsync(content)>0;
        if (!result)
        {
            throw new Exception("删除失败");
        }
    }

    /// <summary>
    /// 禁用编码库主表
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task DisabledStatusAsync(string id)
    {
        // Existence is checked first, then the repository's DeleteByCodeAsync is called with the
        // same id, and its bool result decides success.
        var content = await _repository.GetByIdAsync(id);
        if (content == null)
        {
            throw new Exception("数据库中没有此数据");
        }
        var result = await _repository.DeleteByCodeAsync(id);
        if (!result)
        {
            throw new Exception("禁用失败");
        }
    }
    /// <summary>
    /// 禁用编码库明细
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task DisabledDetailStatusAsync(string id)
    {
        var content = await _codeDetailrepository.GetByIdAsync(id);
        if (content == null)
        {
            throw new Exception("数据库中没有此数据");
        }
        // Soft disable: the row stays stored with status "0", which the default detail query
        // (empty C_Status) excludes.
        content.C_Status = "0";
        _codeDetailrepository.Update(content);
        var result = await _codeDetailrepository.SaveAsync();
        if (!result)
        {
            throw new Exception("禁用失败");
        }
    }

    /// <summary>
    /// 更新编码库主表
    /// </summary>
    /// <param name="code"></param>
    /// <param name="updateModel"></param>
    /// <returns></returns>
    public async Task UpdateAsync(string code, TbdmCodeViewModel updateModel)
    {
        // The code parameter serves as the repository key for GetByIdAsync.
        var content = await _repository.GetByIdAsync(code);
        if (content == null)
        {
            throw new Exception("没有此数据");
        }
        // The last updater is the current API user when Linsence is null; otherwise a fixed GUID
        // is recorded. These audit fields are set before mapping, so any mapped value for them
        // would replace them.
        content.C_LastUpdatedBy = _claims.Linsence==null? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
        content.D_LastUpdatedOn = DateTime.Now;
        _mapper.Map(updateModel, content, typeof(TbdmCodeViewModel), typeof(TBDM_CodeMain));
        _repository.Update(content);
        var result = await _repository.SaveAsync();
        if (!result)
        {
            throw new Exception("更新失败");
        }
    }

    /// <summary>
    /// 更新编码库明细
    /// </summary>
    /// <param name="code"></param>
    /// <param name="updateModel"></param>
    /// <returns></returns>
    public async Task UpdateDetailAsync(string code, TbdmCodeDetailUpdateModel updateModel)
    {
        var content = await _codeDetailrepository.GetByIdAsync(code);
        if (content == null)
        {
            throw new Exception("没有此数据");
        }
        // Same audit rule as UpdateAsync: ApiUserId when Linsence is null, otherwise the fixed
        // GUID, and both are set before the mapping runs.
        content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
        content.D_LastUpdatedOn = DateTime.Now;
        _mapper.Map(updateModel, content, typeof(TbdmCodeDetailUpdateModel), typeof(TBDM_CodeDetail));
        _codeDetailrepository.Update(content);
        var result = await _codeDetailrepository.SaveAsync();
        if (!result)
        {
            throw new Exception("更新失败");
        }
    }

    public async Task<TbdmCodeViewModel> GetByIdAsync(string id)
    {
        // Unlike the write methods, there is no existence check here; the repository result goes
        // straight to the mapper.
        var content = await _repository.GetByIdAsync(id);
        return _mapper.Map<TbdmCodeViewModel>(content);
    }

    /// <summary>
    /// This member and the two that follow are not implemented; each throws NotSupportedException.
    /// </summary>
    public Task<int> UpdateOneAsync(TbdmCodeViewModel viewModel, params string[] fields)
    {
        throw new NotSupportedException();
    }

    public Task<bool> IsExistAsync(string id)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<TbdmCodeViewModel>> GetByConditionAsync(Expression<Func<TbdmCodeViewModel, bool>> expression)
    {
        throw new NotSupportedException();
    }
}
