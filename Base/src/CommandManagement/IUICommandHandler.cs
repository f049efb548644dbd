/*
 * Interface exposing a handler's local command list and whether it's active.
 */
namespace CommandManagement
{
    public interface IUICommandHandler
    {
        CommandManager.CommandsList LocalCommands { get; }
        bool UIHandlerActive { get; }
    }
}
