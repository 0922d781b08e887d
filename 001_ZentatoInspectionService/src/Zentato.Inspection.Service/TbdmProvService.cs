using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Repository;
using System.Collections.Generic;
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
}
