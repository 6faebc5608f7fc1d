using Prism.Commands;
using Toolbox.Infrastructure;
using Xunit;

namespace Toolbox.Tests.Infrastructure
{
    /// <summary>
    /// The rules the ribbon's commands run under (ApartmentCommand, made by RibbonItemDescriptor.Command). Running a command
    /// needs the document tree and the dialog service, whose types name WPF types: that half is checked by reading.
    /// </summary>
    public class ApartmentCommandTests
    {
        [Fact]
        public void WrapsTheCommandsCanExecuteAndItsChanges()
        {
            bool canExecute = false;
            var inner = new DelegateCommand(() => { }, () => canExecute);
            var command = new ApartmentCommand(inner, CommandApartment.ListSingleAccessApartment);
            int raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            Assert.False(command.CanExecute(null));
            canExecute = true;
            // Only the inner command raises the change. The wrapper must pass it on to its own
            // handlers exactly once.
            inner.RaiseCanExecuteChanged();

            Assert.True(command.CanExecute(null));
            Assert.Equal(1, raised);
            // A wrapper without an inner command counts as executable.
            Assert.True(new ApartmentCommand(null, CommandApartment.DefaultApartment).CanExecute(null));
        }
    }
}
