/*
 * Stores one inspection record image. The view model is mapped to an entity, handed to the
 * repository and saved, and a false save result is turned into an exception.
 */
using AutoMapper;
using Zentato.Inspection.Model.Dto;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TispRecordImageService : ITispRecordImageService
    {
        private readonly ITispRecordImageRepository _repository;
        private readonly IMapper _mapper;
        public TispRecordImageService(ITispRecordImageRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
        }
        /// <summary>
        /// 巡检记录图片新增
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TispRecordImageViewModel viewModel)
        {
            // No key or audit fields are set here, so every value of the stored image comes from
            // the view model mapping.
            var recordImg = _mapper.Map<TISP_RecordImage>(viewModel);

            await _repository.CreateOneAsync(recordImg);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建图片失败");
            }
        }
    }
}
