/*
 * Tests ProjectData through its default project. It covers how evaporation totals sum over pools,
 * jacuzzis and slides, and that a binary save and open keeps values and shared object references.
 * It also checks that reading a file of another type throws SerializationException.
 */
using System.IO;
using System.Runtime.Serialization;
using Evaporators;
using Xunit;

namespace CalveLix.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// Shared with ReportTests. The project comes from PupulateWithDefaultData, which holds one
        /// pool and one equipment entry.
        /// </summary>
        internal static ProjectData DefaultProject()
        {
            var project = new ProjectData();
            project.PupulateWithDefaultData();
            return project;
        }

        [Fact]
        public void EvaporationTotals()
        {
            // One private pool of 50 m² at 28 °C in the 30 °C, 53 % hall: 5.21 l/h occupied, and
            // with the open-pool factor 7 instead of 9.5 when unoccupied; its attractions add nothing.
            var project = DefaultProject();
            Assert.InRange(project.GetOccupiedEvaporation(), 5.16, 5.26);
            // Worked example: 5.21 × 7 / 9.5 ≈ 3.84 l/h unoccupied.
            Assert.Equal(project.GetOccupiedEvaporation() * 7 / 9.5, project.GetUnOccupiedEvaporation(), 10);

            double unoccupied = project.GetUnOccupiedEvaporation();
            var slide = new Slide("Slide 1", project.PoolHall);
            project.Slides.Add(slide);
            var jacuzzi = new Jacuzzi("Jacuzzi 1", project.PoolHall);
            project.Jacuzzis.Add(jacuzzi);

            Assert.Equal(project.Pools[0].GetOccupiedEvaporation() + slide.GetOccupiedEvaporation() + jacuzzi.GetOccupiedEvaporation(), project.GetOccupiedEvaporation(), 10);
            // Only the jacuzzi raises the unoccupied total; the slide counts only while the hall
            // is occupied.
            Assert.Equal(unoccupied + jacuzzi.GetUnOccupiedEvaporation(), project.GetUnOccupiedEvaporation(), 10);
        }

        [Fact]
        public void SavesAndOpensAProject()
        {
            var project = DefaultProject();
            project.Properties.Name = "Hotel";
            project.AdditionalEquipments[0].SetRunningTime(30);
            project.Jacuzzis.Add(new Jacuzzi("Jacuzzi 1", project.PoolHall));
            project.Slides.Add(new Slide("Slide 1", project.PoolHall));
            // A fixed name in the temp folder, overwritten on each run.
            string path = Path.Combine(Path.GetTempPath(), "calvelix-project.clx");

            Serializer.Serializer.WriteToBinaryFile(path, project);
            var opened = Serializer.Serializer.ReadFromBinaryFile<ProjectData>(path);

            Assert.Equal("Hotel", opened.Properties.Name);
            Assert.Single(opened.Pools);
            Assert.Single(opened.Jacuzzis);
            Assert.Single(opened.Slides);
            Assert.Equal(30, opened.AdditionalEquipments[0].GetRunningTime());
            // Equal evaporation after opening shows the inputs it depends on were restored.
            Assert.Equal(project.GetOccupiedEvaporation(), opened.GetOccupiedEvaporation(), 10);
        }

        [Fact]
        public void OpenedPoolsStillShareThePoolHall()
        {
            string path = Path.Combine(Path.GetTempPath(), "calvelix-shared-hall.clx");
            Serializer.Serializer.WriteToBinaryFile(path, DefaultProject());
            var opened = Serializer.Serializer.ReadFromBinaryFile<ProjectData>(path);
            double before = opened.Pools[0].GetOccupiedEvaporation();

            // Cooling the hall from 30 to 25 °C raises the pool's evaporation. That shows the pool
            // reads the opened PoolHall and not a separate copy.
            opened.PoolHall.SetTemperature(25);

            Assert.Same(opened.PoolHall, opened.Pools[0].GetAmbientAir());
            // EditAdditionalEquipment finds a pool's entry by this same reference.
            Assert.Same(opened.Pools[0], opened.AdditionalEquipments[0].GetPool());
            Assert.True(opened.Pools[0].GetOccupiedEvaporation() > before);
        }

        [Fact]
        public void OpensOnlyTheProgramsOwnTypes()
        {
            string path = Path.Combine(Path.GetTempPath(), "calvelix-foreign.clx");
            // An ArrayList written with the same serializer must be refused when ProjectData is
            // expected.
            Serializer.Serializer.WriteToBinaryFile(path, new System.Collections.ArrayList());

            Assert.Throws<SerializationException>(() => Serializer.Serializer.ReadFromBinaryFile<ProjectData>(path));
        }
    }
}
