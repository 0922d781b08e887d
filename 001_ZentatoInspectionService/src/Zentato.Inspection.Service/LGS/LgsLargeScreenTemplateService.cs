/*
 * Provides create, read, update and soft delete for large-screen template records through a single
 * repository, filling audit fields from the caller's claims. Each write loads or maps a
 * TLGS_LargeScreenTemplate, stamps it, hands it to the repository and calls SaveAsync, turning a
 * false result into an exception. Reads delegate to the repository's condition query, and a lookup
 * by id reuses that query with pagination off.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository.LGS.Interface;
using Zentato.Inspection.Service.LGS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.LGS
{
    public class LgsLargeScreenTemplateService : ILgsLargeScreenTemplateService 
    {
        /// <summary>
        /// Every read and write in this class goes through this repository.
        /// </summary>
        private readonly IlgsLargeScreenTemplateRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;

        public LgsLargeScreenTemplateService(IClaimsAccessor claims, InspectionDbContext sqlDBContext, IlgsLargeScreenTemplateRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
        }

        public async Task<IEnumerable<LGS_LargeScreenTemplateViewModel>> GetConditionAsync(LargeScreenTemplateSearch searchModel)
        {
            
            var list = await _repository.GetConditionAsync(searchModel);
            return list;
        }

        /// <summary>
        /// New templates get a fresh GUID string as C_ID, replacing any mapped id, plus creator
        /// stamps and C_Status "1".
        /// </summary>
        public async Task CreateOneAsync(LGS_LargeScreenTemplateViewModel viewModel)
        {
    
            var content = _mapper.Map<TLGS_LargeScreenTemplate>(viewModel);
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.C_Creator = _claims.ApiUserName;
            content.D_CreateOn = System.DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);
            // The bool from SaveAsync decides success; false becomes an exception with a
            // creation-failure message.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        

        /// <summary>
        /// Does not remove the row: it sets C_Status to "0" and stamps the modifier fields, so the
        /// template stays stored and is still found by id.
        /// </summary>
        public async Task DeleteAsync(string id)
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
        /// Filters the condition query by C_ID without pagination. The null-conditional returns
        /// null both when the repository gives null and when nothing matches.
        /// </summary>
        public async Task<LGS_LargeScreenTemplateViewModel> GetByIdAsync (string id)
        {
            var searchModel = new LargeScreenTemplateSearch();
            searchModel.IsPagination = false;
            searchModel.C_ID = id;
            var list = await _repository.GetConditionAsync(searchModel);
            return list?.FirstOrDefault();
        }

        public async Task UpdateAsync(LGS_LargeScreenTemplateViewModel viewModel, string Id)
        {
            var content = await _repository.GetByIdAsync(Id);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            
            // Mapping runs first and the audit fields are set afterwards, so the stamps below win
            // over any values the view model carries for those fields.
            _mapper.Map(viewModel, content);

            // A null Linsence records the caller's ApiUserId; any other value records a fixed id
            // string instead.
            content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId.ToString() : "6e864cbc-5252-11ec-8681-fa163e02b3e4";
            content.D_LastUpdatedOn = System.DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public Task<int> UpdateOneAsync(LGS_LargeScreenTemplateViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
