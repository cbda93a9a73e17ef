/*
 * Contract that exposes a single operation for closing the running application.
 */
namespace BrilaDex.Interfaces
{
    public interface IUtilityServices
    {
        void CloseApplication();
    }
}
