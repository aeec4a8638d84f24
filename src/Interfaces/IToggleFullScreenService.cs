/*
 * Declares two separate interfaces, each exposing one parameterless method that returns nothing.
 */
namespace Yatzy.Interfaces
{
    public interface IToggleFullScreenService
    {
        void ToggleFullScreen();
    }

    public interface IXBoxSignIn
    {
        void SignInToXBox();
    }
}
