/*
 * Fetches a list of AppVersion entries, each holding one version string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TORDALOR.Models;

namespace TORDALOR.DataServices.Interfaces
{
    public interface IInfoService
    {
        Task<List<AppVersion>> GetVersionInfo();
    }
}
