/*
 * Exposes TBDM_Prov entities from their repository as view models, with AutoMapper converting in
 * both directions. The tree read is delegated to the repository, and single rows are created, read
 * by Guid and physically deleted. Writes report failure by throwing an exception.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service;

public class TbdmProvService : ITbdmProvService
{
    private readonly ITbdmProvRepository _repository;

    private readonly IMapper _mapper;

    private readonly IClaimsAccessor _claims;

    public TbdmProvService(
        IClaimsAccessor claims,
        ITbdmProvRepository repository,
        IMapper mapper
    )
    {
        _repository = repository;
        _mapper = mapper;
        _claims = claims;
    }

    /// <summary>
    /// 获取树形结结构
    /// </summary>
    /// <returns></returns>
    public async Task<List<TbdmProvViewModel>> GetProvListTreeAsync()
    {
        return await _repository.GetProvListTreeAsync();
    }

    /// <summary>
    /// Returns exactly what GetProvListTreeAsync returns.
    /// </summary>
    public async Task<IEnumerable<TbdmProvViewModel>> GetAllAsync() => await GetProvListTreeAsync();

    public async Task CreateOneAsync(TbdmProvViewModel viewModel)
    {
        var content = _mapper.Map<TBDM_Prov>(viewModel);
        // Status is forced to "1"; unlike the code library, no creator or creation time is stamped
        // here.
        content.C_Status = "1";
        _repository.Create(content);
        var result = await _repository.SaveAsync();
        if (!result)
        {
            throw new Exception("创建失败");
        }
    }

    public async Task<TbdmProvViewModel> GetByIdAsync(Guid id)
    {
        // A missing id is not checked; the repository result is passed straight to the mapper.
        var content = await _repository.GetByIdAsync(id);
        return _mapper.Map<TbdmProvViewModel>(content);
    }

    public async Task DeleteAsync(Guid id)
    {
        var content = await _repository.GetByIdAsync(id);
        if (content == null)
        {
            throw new Exception("数据库中没有此数据");
        }
        // RemoveAsync returns an affected-row count; zero means nothing was deleted and is
        // reported as an exception.
        var result = await _repository.RemoveAsync(content) > 0;
        if (!result)
        {
            throw new Exception("删除失败");
        }
    }

    /// <summary>
    /// This member and the two that follow are not implemented and throw NotSupportedException.
    /// </summary>
    public Task<int> UpdateOneAsync(TbdmProvViewModel viewModel, params string[] fields)
    {
        throw new NotSupportedException();
    }

    public Task<bool> IsExistAsync(Guid id)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<TbdmProvViewModel>> GetByConditionAsync(Expression<Func<TbdmProvViewModel, bool>> expression)
    {
        throw new NotSupportedException();
    }
}
