using System;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;

namespace Dorvodor.Tests.IoC
{
    public class ContainerTests
    {
        public interface ICounted { }

        public class OnDemandService : ICounted
        {
            /// <summary>
            /// The counters are static, so they carry over within the run. The expected counts
            /// assume these types are registered only once.
            /// </summary>
            public static int Built;
            public OnDemandService() { Built++; }
        }

        public class NewService : ICounted
        {
            public static int Built;
            public NewService() { Built++; }
        }

        public class Dependency { }

        public class Dependent
        {
            /// <summary>
            /// This attribute picks the constructor, and its parameter is filled from the
            /// registered services.
            /// </summary>
            [InjectionConstructor]
            public Dependent([ServiceDependency] Dependency fromConstructor)
            {
                FromConstructor = fromConstructor;
            }

            public Dependency FromConstructor { get; private set; }

            /// <summary>
            /// The private property is filled as well.
            /// </summary>
            [ServiceDependency]
            private Dependency FromProperty { get; set; }

            public Dependency PropertyValue { get { return FromProperty; } }
        }

        public class Unregistered { }

        public class NeedsUnregistered
        {
            [ServiceDependency]
            public Unregistered Missing { get; set; }
        }

        public class Part : SmartPart
        {
            public int Activations, Deactivations;
            public Part()
            {
                Activated += (s, e) => Activations++;
                Deactivated += (s, e) => Deactivations++;
            }
        }

        [Fact]
        public void AddOnDemand_builds_once_on_first_Get_and_AddNew_builds_at_once()
        {
            // Registering on demand builds nothing. The first Get builds the one instance that
            // later Gets return.
            RootWorkItem.Services.AddOnDemand<OnDemandService, ICounted>();
            Assert.Equal(0, OnDemandService.Built);
            var first = RootWorkItem.Services.Get<ICounted>();
            Assert.Same(first, RootWorkItem.Services.Get<ICounted>());
            Assert.Equal(1, OnDemandService.Built);

            RootWorkItem.Services.AddNew<NewService, NewService>();
            Assert.Equal(1, NewService.Built);
            // AddOnDemand for a type already registered through AddNew throws ArgumentException.
            Assert.Throws<ArgumentException>(() => RootWorkItem.Services.AddOnDemand<NewService>());

            RootWorkItem.Services.Remove(first);
            // Removing the instance also removes its ICounted registration.
            Assert.False(RootWorkItem.Services.Contains<ICounted>());
        }

        [Fact]
        public void ServiceDependency_fills_constructor_and_property_and_a_missing_one_throws()
        {
            var dependency = new Dependency();
            RootWorkItem.Services.Add(dependency);
            var dependent = RootWorkItem.Services.GetOrCreate<Dependent>();
            Assert.Same(dependency, dependent.FromConstructor);
            Assert.Same(dependency, dependent.PropertyValue);

            Assert.Null(RootWorkItem.Services.Get<Unregistered>());
            // An item whose dependency cannot be found is refused. The message names the missing
            // type, and the item is not kept.
            var ex = Assert.Throws<InvalidOperationException>(() => RootWorkItem.Items.Add(new NeedsUnregistered(), "item:needs"));
            Assert.Contains(typeof(Unregistered).FullName, ex.Message);
            Assert.Null(RootWorkItem.Items.Get<NeedsUnregistered>("item:needs"));
        }

        [Fact]
        public void DeckWorkspace_shows_the_last_shown_part_and_Close_disposes_it()
        {
            using (var workspace = new DeckWorkspace())
            {
                var first = RootWorkItem.SmartParts.GetOrCreate<Part>("view:first");
                // The same id returns the same instance.
                Assert.Same(first, RootWorkItem.SmartParts.GetOrCreate<Part>("view:first"));
                var second = RootWorkItem.SmartParts.GetOrCreate<Part>("view:second");

                workspace.Show(first);
                workspace.Show(second);
                Assert.Same(first, workspace.PreviousActiveSmartPart);
                // Showing the active part again deactivates and activates it again.
                workspace.Show(second);
                Assert.Same(second, workspace.ActiveSmartPart);
                Assert.Same(second, workspace.PreviousActiveSmartPart);
                Assert.False(first.Visible);
                // Parts stay listed in the order they were first shown, including hidden ones.
                Assert.Equal(new ISmartPart[] { first, second }, workspace.SmartParts);
                Assert.Equal(2, second.Activations);
                Assert.Equal(1, second.Deactivations);
                Assert.Equal(1, first.Deactivations);

                // Close disposes the part, clears the active part and drops it from SmartParts, so
                // the next GetOrCreate builds a new one.
                workspace.Close(second);
                Assert.True(second.IsDisposed);
                Assert.Null(workspace.ActiveSmartPart);
                Assert.False(RootWorkItem.SmartParts.ContainsObject(second));
                Assert.NotSame(second, RootWorkItem.SmartParts.GetOrCreate<Part>("view:second"));
            }
        }
    }
}
