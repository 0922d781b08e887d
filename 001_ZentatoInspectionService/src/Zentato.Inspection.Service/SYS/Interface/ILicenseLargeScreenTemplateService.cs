/*
 * Declares the service that links licenses to large screen templates. It adds a create from a
 * dedicated add model, a delete and a per-license listing on top of the string-keyed base members.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.SYS.Interface
{
    public interface ILicenseLargeScreenTemplateService : IBaseService<LicenseLargeScreenTemplateModel>, IBaseServiceById<LicenseLargeScreenTemplateModel, string>
    {
        Task CreateAsync(AddLicenseLargeScreenTemplateModel viewModel);

        /// <summary>
        /// Removes a link by its license code and template code pair rather than by a single id.
        /// </summary>
        Task DeleteLicenseLargeScreenTemplateAsync(string licenseCode, string largeScreenTemplateCode);

        Task<IEnumerable<LicenseLargeScreenTemplateModel>> GetLicenseLargeScreenTemplateListAsync(string licenseCode);
    }
}
