/*
 * Declares a contract with one parameterless method that returns a string.
 */
namespace Yatzy.Interfaces
{
    public interface IBaseURL
    {
        string Get();
    }
}
