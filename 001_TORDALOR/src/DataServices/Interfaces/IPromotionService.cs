/*
 * Fetches promotions wrapped in the ResponseModel type the other services also use.
 */
using System.Threading.Tasks;
using TORDALOR.Models;
using TORDALOR.Models.Base;

namespace TORDALOR.DataServices.Interfaces
{
    public interface IPromotionService
    {
        Task<ResponseModel<Promotion>> GetPromotions();
    }
}
