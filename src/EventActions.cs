// The phases of a touch that views hand to their touch handlers.
namespace Shared
{
    public enum EventActions
    {
        Down,
        Move,
        Up,
        Cancel,
    }
}
