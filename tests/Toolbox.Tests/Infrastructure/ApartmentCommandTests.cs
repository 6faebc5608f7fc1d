using System;
using System.Linq;
using System.Windows.Input;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Views;
using Xunit;

namespace Toolbox.Tests.Infrastructure
{
    /// <summary>
    /// The rules the ribbon's commands run under (ApartmentCommand). Only the paths that need no
    /// IDialogService instance run here: a type implementing it names WPF types (Window,
    /// TextAlignment), which do not load without the WPF runtime.
    /// </summary>
    [Collection(ServiceLocatorCollection.Name)]
    public class ApartmentCommandTests
    {
        [Fact]
        public void WrapsTheCommandsCanExecuteAndItsChanges()
        {
            EventHandler innerChanged = null;
            var inner = Fake.Of<ICommand>(out var fake, ("CanExecute", false));
            fake.Answers["add_CanExecuteChanged"] = args => innerChanged = (EventHandler)args[0];
            var command = new ApartmentCommand(inner, CommandApartment.ListSingleAccessApartment);
            int raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            innerChanged(inner, EventArgs.Empty);

            Assert.False(command.CanExecute(null));
            Assert.Equal(1, raised);
            Assert.True(new ApartmentCommand(null, CommandApartment.DefaultApartment).CanExecute(null));
        }

        [Fact]
        public void DisableAll_RunsNoCommand()
        {
            var inner = Fake.Of<ICommand>(out var fake);
            ApartmentCommand.DisableAll = true;
            try
            {
                new ApartmentCommand(inner, CommandApartment.DefaultApartment).Execute(null);
            }
            finally
            {
                ApartmentCommand.DisableAll = false;
            }

            Assert.DoesNotContain(fake.Calls, c => c.Name == "Execute");
        }

        [Fact]
        public void WithoutTheDialogService_ThrowsAndRunsNoCommand()
        {
            Locator.Install().Add(Fake.Of<IDocumentTree>());
            var inner = Fake.Of<ICommand>(out var fake);

            Assert.Throws<InvalidOperationException>(() => new ApartmentCommand(inner, CommandApartment.DefaultApartment).Execute(null));
            Assert.DoesNotContain(fake.Calls, c => c.Name == "Execute");
        }
    }
}
