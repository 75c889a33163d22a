/*
 * Marker for reply objects the Business layer reads from the cloud API.
 */
namespace Business.Interface
{
    public interface IOutput
    {
    }
}
