/*
 * Marker for request objects the Business layer sends to the cloud API.
 */
namespace Business.Interface
{
    public interface IInput
    {
    }
}
