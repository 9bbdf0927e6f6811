/*
 * These tests write face-target JSON to a temporary file and check the Morph and BoneMorph text
 * that Writer.Convent builds from it for a chosen part and chosen translation and rotation scales.
 * The constructor sets the invariant culture before each test so that Bone prints numbers with
 * dots.
 */
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Windows.Forms;
using Xunit;

namespace DerbyFacialConventor.Tests
{
    public class ConventorTests
    {
        // Bone writes its numbers with the current culture.
        public ConventorTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Rotation takes the position in reverse order, so position (1,2,3) gives rotation (3,2,1)
        /// and each expected line shows both scales.
        /// </summary>
        static string Bone(string path, float x, float y, float z)
        {
            return "{\"_path\":\"" + path + "\",\"_position\":{\"x\":" + x + ",\"y\":" + y + ",\"z\":" + z
                + "},\"_rotation\":{\"x\":" + z + ",\"y\":" + y + ",\"z\":" + x + "}}";
        }

        static string Convent(string json, int part, Vector3 traScale, Vector3 rotScale)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, json);
            try
            {
                return new Writer().Convent(path, part, traScale, rotScale);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void EyeTargetWithTwoGroupsGivesScaledMorphAndBoneMorphLines()
        {
            string json = "{\"_eyeTarget\":[{\"_faceGroupInfo\":["
                + "{\"_trsArray\":[" + Bone("eye_R", 0.2f, 1, 0.5f) + "," + Bone("lid_R", 1, 2, 3) + "]},"
                + "{\"_trsArray\":[" + Bone("eye_L", -0.2f, 1, 0.5f) + "]}]}]}";

            // For eye_R, position (0.2,1,0.5) times (2,1,0) gives 0.4,1,0, and rotation
            // (0.5,1,0.2) times (1,0.5,2) gives 0.5,0.5,0.4.
            string s = Convent(json, 1, new Vector3(2, 1, 0), new Vector3(1, 0.5f, 2));

            // Names carry target index 0 with _R for the first group and _L for the second, and
            // the text has no trailing newline.
            Assert.Equal(
                "Morph,\"Eye_0_R\",\"\",2,2\n"
                + "BoneMorph,\"Eye_0_R\",\"eye_R\",0.4,1,0,0.5,0.5,0.4\n"
                + "BoneMorph,\"Eye_0_R\",\"lid_R\",2,2,0,3,1,2\n"
                + "Morph,\"Eye_0_L\",\"\",2,2\n"
                + "BoneMorph,\"Eye_0_L\",\"eye_L\",-0.4,1,0,0.5,0.5,-0.4", s);

            // German culture writes decimal commas, so equal output shows Convent does not depend
            // on culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(s, Convent(json, 1, new Vector3(2, 1, 0), new Vector3(1, 0.5f, 2)));
        }

        [Theory]
        [InlineData(0, "_eyebrowTarget", "Ebrow", 1)]
        [InlineData(2, "_mouthTarget", "Mouth", 3)]
        [InlineData(7, "_eyebrowTarget", "Ebrow", 8)]
        public void PartPicksArrayAndName(int part, string tag, string name, int panel)
        {
            // The empty first target puts the filled one at index 1, hence the _1 suffix.
            string json = "{\"" + tag + "\":[{\"_faceGroupInfo\":[]},{\"_faceGroupInfo\":[{\"_trsArray\":["
                + Bone("b", 1, 2, 3) + "]}]}]}";

            string s = Convent(json, part, Vector3.One, Vector3.One);

            Assert.Equal("Morph,\"" + name + "_1\",\"\"," + panel + ",2\nBoneMorph,\"" + name + "_1\",\"b\",1,2,3,3,2,1", s);
        }

        /// <summary>
        /// An empty file, a missing key, invalid JSON and an array at the root all yield empty
        /// text.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("{\"_mouthTarget\":[]}")]
        [InlineData("not json")]
        [InlineData("[{\"_eyeTarget\":[]}]")]
        public void FileWithoutChosenPartGivesEmptyText(string json)
        {
            Assert.Equal("", Convent(json, 1, Vector3.One, Vector3.One));
        }

        [Fact]
        public void ScaleBoxTurnsBackToOneOnTextThatIsNoNumber()
        {
            using (var form = new DerbyVMDConvetor())
            {
                // PosX is looked up by control name on the form.
                Control box = form.Controls["PosX"];
                box.Text = "abc";
                Assert.Equal("1", box.Text);
                box.Text = "";
                Assert.Equal("1", box.Text);
            }
        }
    }
}
