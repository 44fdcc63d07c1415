/*
 * Category lookup: with no argument it gives the top level, and with a parent id it gives that
 * category's children, as CategoryService shows.
 */
using System.Threading.Tasks;
using TORDALOR.Models;
using TORDALOR.Models.Base;

namespace TORDALOR.DataServices.Interfaces
{
    public interface ICategoryService
    {
        Task<ServiceResponse<Category>> GetCategories();

        Task<ServiceResponse<Category>> GetCategories(string parentId);
    }
}
