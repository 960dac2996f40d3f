/*
 * Registered provider with an order value, an asynchronous enabled check, and a Create method for
 * a main form.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainForms
{
    [RegisterAll]
    public interface IMainFormProvider
    {
        int Order { get; }

        Task<bool> IsEnabledAsync();

        IMainForm Create();
    }
}
