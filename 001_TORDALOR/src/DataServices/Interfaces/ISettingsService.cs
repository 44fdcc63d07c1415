/*
 * Content for the settings pages: contact details as a ResponseModel, plus the about, delivery
 * times and delivery conditions texts as plain strings.
 */
using System.Threading.Tasks;
using TORDALOR.Models;
using TORDALOR.Models.Base;

namespace TORDALOR.DataServices.Interfaces
{
    public interface ISettingsService
    {
        Task<ResponseModel<ContactInfo>> GetContactInfo();

        Task<string> GetAboutInfo();

        Task<string> GetDeliveryTimesInfo();

        Task<string> GetDeliveryConditionInfo();
    }
}
