using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Dorvodor.IQ.Common;
using Xunit;

namespace Dorvodor.Tests.Common
{
    public class Sample
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    public class CommonTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PersistSettings_saves_and_loads_back(bool encrypted)
        {
            // The directory sits two levels under a fresh one, so the store has to create the
            // missing levels. The cleanup deletes the fresh parent.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "sub");
            var store = new PersistSettings<Sample>(dir, "s.xml", encrypted);
            store.Save(new Sample { Name = "Shop 42", Count = 7 });

            Sample back = store.Load();
            Assert.Equal("Shop 42", back.Name);
            Assert.Equal(7, back.Count);
            // The saved text must be plain only when encryption is off.
            Assert.Equal(!encrypted, File.ReadAllText(store.SettingsFullPath).Contains("Shop 42"));
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        [Fact]
        public void QuickList_finds_items_by_value_and_reports_changes()
        {
            // The list is a shared instance, so it is emptied before and after, and the handler is
            // removed.
            QuickList list = QuickList.Instance;
            list.Clear();
            int changes = 0;
            EventHandler handler = (s, e) => changes++;
            list.ListChanged += handler;
            try
            {
                list.Add(new QuickListItem(3, 100));
                list.Add(new QuickListItem(3, 101));
                Assert.True(list.Contains(new QuickListItem(3, 101)));
                Assert.False(list.Contains(new QuickListItem(4, 101)));
                Assert.True(list.Remove(new QuickListItem(3, 100)));
                Assert.Equal(101, list[0].VdsId);
                // Two adds and one remove make three changes. Contains raises nothing, and the
                // Clear before subscribing is not counted.
                Assert.Equal(3, changes);
            }
            finally
            {
                list.ListChanged -= handler;
                list.Clear();
            }
        }

        [Fact]
        public void CustomResourceManager_switches_culture()
        {
            CustomResourceManager manager = CustomResourceManager.Instance;
            manager.CallingAssembly = Assembly.GetExecutingAssembly();
            int raised = 0;
            EventHandler handler = (s, e) => raised++;
            manager.CultureChanged += handler;
            try
            {
                manager.Culture = CultureInfo.InvariantCulture;
                Assert.Equal("Hello", manager.GetString("Greeting"));
                manager.Culture = manager.GetCulture("de");
                // Three assignments and one event: the count holds only if setting a culture equal
                // to the current one raises nothing.
                manager.Culture = new CultureInfo("de");
                Assert.Equal("Hallo", manager.GetString("Greeting"));
                Assert.Equal(1, raised);
                Assert.Equal("Январь", manager.GetCulture("ru").DateTimeFormat.MonthNames[0]);
            }
            finally
            {
                // The manager is shared, so its culture is set back for the other tests.
                manager.Culture = CultureInfo.InvariantCulture;
                manager.CultureChanged -= handler;
            }
        }

        [Fact]
        public void The_russian_culture_is_russian()
        {
            // Its language picks the resources and is passed on to the module services.
            Assert.Equal("ru", CustomResourceManager.Instance.GetCulture("ru").TwoLetterISOLanguageName);
        }

        [Fact]
        public void LaunchProcess_returns_at_once_when_not_waiting()
        {
            // The program launches the Auto-ID bypass this way as it exits.
            Assert.Equal(0, ProcessHelper.LaunchProcess("sleep", "2", false));
            Assert.Equal(3, ProcessHelper.LaunchProcess("sh", "-c \"exit 3\"", true));
        }
    }
}
