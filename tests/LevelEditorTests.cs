/*
 * The level editor (EditorMain), driven with the Player's keys and taps: the start on TestLevel, save
 * and load through the pop-ups (XML and GZip), adding pieces at the selected piece's tip, delete with
 * undo and redo, free placement, decorations, reorganizing, the help panel, the heatmap (where the
 * decimal separator is a comma) and difficulty read-outs, random beautify, the level analysis and test
 * play.
 */
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using LELevelDataManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelEditorTests
    {
        /// <summary>
        /// Starts the editor scene and waits a tenth of a second so TestLevel is loaded before the
        /// test reads it.
        /// </summary>
        private static GameHost Editor()
        {
            var game = new GameHost("EditorMain");
            game.Wait(0.1f);
            return game;
        }

        /// <summary>
        /// The children of Level in sibling order: one transform for each placed piece or
        /// decoration.
        /// </summary>
        private static Transform[] Pieces(GameHost game)
        {
            return game.Find("Level").transform.Cast<Transform>().ToArray();
        }

        /// <summary>
        /// Level files are stored under the save folder as Level&lt;name&gt;.xml, or as .bytes for
        /// the GZip save.
        /// </summary>
        private static string LevelFile(GameHost game, string name, string extension = ".xml")
        {
            return Path.Combine(game.SaveFolder, "Assets", "ExternalAssets", "Levels", "Level" + name + extension);
        }

        /// <summary>
        /// Opens a save popup with the given button, types the name into the field and saves.
        /// </summary>
        private static void SaveAs(GameHost game, string button, string name)
        {
            game.Do("tap " + button);
            game.Do("tap LevelNameField");
            game.Do("type " + name);
            game.Do("tap SaveLevelButton");
        }

        /// <summary>
        /// The same steps as SaveAs, through the load popup.
        /// </summary>
        private static void Load(GameHost game, string name)
        {
            game.Do("tap LoadButton");
            game.Do("tap LevelNameField");
            game.Do("type " + name);
            game.Do("tap LoadLevelButton");
        }

        [Fact]
        public void StartLoadsTheTestLevelAndShowsItsCoins()
        {
            using (var game = Editor())
            {
                // TestLevel holds seven pieces, two of them coins, and the coin counter shows the
                // two.
                Assert.Equal(new[] { "StartLine", "1_1", "Coin", "1_2", "1_1", "Coin", "FinishLine" },
                    Pieces(game).Select(p => p.GetComponent<ItemOriginComponent>().prefabName));
                Assert.Equal("Coin Count: 2", game.Text("CoinCountText"));
            }
        }

        [Fact]
        public void ASavedLevelIsListedAndLoadsBackTheSame()
        {
            using (var game = Editor())
            {
                // Two Space presses after selecting the finish line add two pieces, so the saved
                // level differs from TestLevel.
                game.Do("tap FinishLine(Clone)");
                game.Do("key Space");
                game.Do("key Space");
                // Names with positions are sorted, so the comparison doesn't depend on the order
                // in which pieces are recreated.
                string[] before = Pieces(game).Select(p => p.name + p.position).OrderBy(s => s).ToArray();

                SaveAs(game, "SaveButton", "Mine");
                game.Do("tap ClearButton");
                Assert.Empty(Pieces(game));
                game.Do("tap LoadButton");
                // The load popup lists the level names sorted, with Mine among the others; Cancel
                // closes it here without loading.
                Assert.Equal("1, 2, 3, 4, 5, Mine, TestLevel", game.Text("LevelNames"));
                game.Do("tap CancelButton");
                Load(game, "Mine");

                Assert.True(File.Exists(LevelFile(game, "Mine")));
                Assert.Equal(before, Pieces(game).Select(p => p.name + p.position).OrderBy(s => s).ToArray());
                Assert.Equal("Level : Mine", game.Text("LevelInfoText"));
            }
        }

        /// <summary>
        /// L and Ctrl+S each open a popup, and while it is open Home must not add a piece, so the
        /// count stays 7; after Cancel the same key adds one, making 8.
        /// </summary>
        [Theory]
        [InlineData("L", "LoadLevelPopup")]
        [InlineData("LeftControl+S", "SaveLevelPopup")]
        public void ShortcutsOpenThePopupsAndStopTheEditorsKeys(string keys, string popup)
        {
            using (var game = Editor())
            {
                game.Do("key " + keys);
                game.Do("key Home");

                Assert.NotNull(game.Find(popup));
                Assert.Equal(7, Pieces(game).Length);
                game.Do("tap CancelButton");
                Assert.Null(game.Find(popup));
                game.Do("key Home");
                Assert.Equal(8, Pieces(game).Length);
            }
        }

        [Fact]
        public void TheGZipSaveHoldsTheLevelsPieces()
        {
            using (var game = Editor())
            {
                SaveAs(game, "SaveGZipButton", "Zipped");

                // The .bytes file is GZip around the XML of a LevelData; its piece names must
                // match the scene's in order, and no .xml file is written beside it.
                using (var zip = new StreamReader(new GZipStream(File.OpenRead(LevelFile(game, "Zipped", ".bytes")), CompressionMode.Decompress)))
                {
                    var level = (LevelData)new XmlSerializer(typeof(LevelData)).Deserialize(new StringReader(zip.ReadToEnd()));
                    Assert.Equal(Pieces(game).Select(p => p.GetComponent<ItemOriginComponent>().prefabName), level.Pieces.Select(p => p.name));
                }
                Assert.False(File.Exists(LevelFile(game, "Zipped")));
            }
        }

        /// <summary>
        /// Each key adds its piece at the finish line's tip, (0, 1, 50), and selects it: Space a
        /// 1_1 road, Shift+Left a 1_L piece, End another finish line.
        /// </summary>
        [Theory]
        [InlineData("Space", "1_1")]
        [InlineData("LeftShift+LeftArrow", "1_L")]
        [InlineData("End", "FinishLine")]
        public void AKeyAddsItsPieceAtTheSelectedPiecesTip(string key, string piece)
        {
            using (var game = Editor())
            {
                game.Do("tap FinishLine(Clone)");
                game.Do("key " + key);

                Transform added = Pieces(game).Last();
                Assert.Equal(piece + "(Clone)", added.name);
                Assert.Equal(new Vector3(0, 1, 50), added.position);
                Assert.Equal("Piece : " + piece + "(Clone)", game.Text("CurrentPiece"));
            }
        }

        [Fact]
        public void UndoBringsBackADeletedPieceAndRedoDeletesItAgain()
        {
            using (var game = Editor())
            {
                // The 1_2 road at (0, 0, 20) is deleted, Ctrl+Z brings it back at the same place,
                // and Ctrl+Y deletes it again.
                game.Do("tap 1_2(Clone)");
                game.Do("key Delete");
                Assert.Equal(6, Pieces(game).Length);
                Assert.Null(game.Find("1_2(Clone)"));

                game.Do("key LeftControl+Z");
                Assert.Equal(7, Pieces(game).Length);
                Assert.Equal(new Vector3(0, 0, 20), game.Find("1_2(Clone)").transform.position);

                game.Do("key LeftControl+Y");
                Assert.Equal(6, Pieces(game).Length);
                Assert.Null(game.Find("1_2(Clone)"));
            }
        }

        [Fact]
        public void FreePlacementMovesAndRotatesTheSelectedPiece()
        {
            using (var game = Editor())
            {
                // One mode button tap switches to free placement, where the arrows and
                // Shift+PageUp move and turn the selected piece.
                game.Do("tap PlacementModeButton");
                Assert.Equal("Free Placement", game.Text("PlacementModeButton/Label"));
                game.Do("tap FinishLine(Clone)");
                for (int i = 0; i < 3; i++)
                {
                    game.Do("key UpArrow");
                }
                game.Do("key LeftShift+PageUp");

                Transform finish = game.Find("FinishLine(Clone)").transform;
                // Three Up presses leave the finish line at y 1.01, checked to three decimals, and
                // Shift+PageUp leaves it turned away from identity.
                Assert.Equal(1.01f, finish.position.y, 3);
                Assert.NotEqual(Quaternion.identity, finish.rotation);
            }
        }

        /// <summary>
        /// KeypadPlus presses between the two M presses and after the second one choose the item
        /// that Ctrl+click puts on the 1_2 road; seven presses in the first step end on the same
        /// coin as none, and a placed coin raises the count from 2 to 3.
        /// </summary>
        [Theory]
        [InlineData(0, 0, "Coin", "Coin Count: 3")]
        [InlineData(0, 1, "TimerPickUp", "Coin Count: 2")]
        [InlineData(7, 0, "Coin", "Coin Count: 3")]
        public void DecorationModePutsTheChosenItemOnTheTappedRoad(int variant, int next, string item, string coins)
        {
            using (var game = Editor())
            {
                game.Do("key M");
                for (int i = 0; i < variant; i++)
                {
                    game.Do("key KeypadPlus");
                }
                game.Do("key M");
                Assert.Equal("Decorator Mode", game.Text("PlacementModeButton/Label"));
                for (int i = 0; i < next; i++)
                {
                    game.Do("key KeypadPlus");
                }
                game.Do("tap 1_2(Clone)");
                game.Do("key LeftControl+Mouse0");

                Transform placed = Pieces(game).Last();
                Assert.Equal(item, placed.GetComponent<ItemOriginComponent>().prefabName);
                Assert.Equal(coins, game.Text("CoinCountText"));
            }
        }

        [Fact]
        public void DecorationModeRemovesTheTappedDecoration()
        {
            using (var game = Editor())
            {
                // Two mode taps reach decorator mode, four KeypadPlus presses select the tree,
                // Ctrl+left click places it, and Ctrl+right click on the tree removes it.
                game.Do("tap PlacementModeButton");
                game.Do("tap PlacementModeButton");
                for (int i = 0; i < 4; i++)
                {
                    game.Do("key KeypadPlus");
                }
                game.Do("tap 1_2(Clone)");
                game.Do("key LeftControl+Mouse0");
                game.Do("tap Level/Tree(Clone)");
                game.Do("key LeftControl+Mouse1");

                Assert.Null(game.Find("Level/Tree(Clone)"));
            }
        }

        [Fact]
        public void AlignPutsTheSecondSelectedRoadAtTheFirstOnesTip()
        {
            using (var game = Editor())
            {
                game.Do("tap FinishLine(Clone)");
                // With the finish line selected, Ctrl+left click on the 1_2 road adds it as the
                // second selection, so Align moves it to the finish line's tip.
                game.Do("point 1_2(Clone)");
                game.Do("key LeftControl+Mouse0");
                game.Do("tap AlignButton");

                Assert.Equal(new Vector3(0, 1, 50), game.Find("1_2(Clone)").transform.position);
            }
        }

        [Fact]
        public void ReorganizeLinksTheRoadsFromTheStartLine()
        {
            using (var game = Editor())
            {
                // Reorganize links the roads one after another from the start line; the first link
                // is the piece at (0, 0, 10), which is then marked as reorganized.
                game.Do("tap ReorganizeButton");

                GameObject start = game.Find("StartLine(Clone)");
                ItemOriginComponent next = start.GetComponent<ItemOriginComponent>().nextPiece.GetComponent<ItemOriginComponent>();
                Assert.Equal(new Vector3(0, 0, 10), next.transform.position);
                Assert.True(next.isReorganized);
            }
        }

        [Fact]
        public void HelpAndCameraModeButtonsShowTheirTexts()
        {
            using (var game = Editor())
            {
                // The help panel text includes the line for the Space key, and the camera mode
                // button switches the editor camera to free mode.
                game.Do("tap HelpButton");
                game.Do("tap CameraModeButton");

                Assert.Contains("Space : Yol parcasi ekler", game.Text("HelpText"));
                Assert.Equal("Free Camera", game.Text("CameraModeButton/Label"));
                Assert.True(game.Find("EditorCamera").GetComponent<Assets.Scripts.View.Garage.EditorCameraView>().freeCamera);
            }
        }

        [Fact]
        public void TheHeatmapMarksALevelsFailsAndDifficultyRanksTheLevels()
        {
            // The test runs under de-DE, where the decimal separator is a comma; the old culture
            // is put back in finally so later tests run under their usual culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var game = Editor())
                {
                    Load(game, "2");
                    game.Do("tap HeatmapButton");
                    game.Do("tap DifficultyButton");

                    // Level 2 yields three fail markers at these positions, in child order, and a
                    // difficulty line with 3 fails and 1 time up.
                    Assert.Equal(new[] { new Vector3(0, 1, 30), new Vector3(0, 2, 50), new Vector3(0, 1, 35) },
                        game.Find("HeatmapRoot").transform.Cast<Transform>().Select(marker => marker.position));
                    Assert.StartsWith("Level 2 : 3 fails, 1 time ups", game.Text("DifficultyText"));

                    // A second heatmap tap removes the markers' root after a short wait.
                    game.Do("tap HeatmapButton");
                    game.Wait(0.1f);
                    Assert.Null(game.Find("HeatmapRoot"));
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RandomBeautifySavesAndReloadsTheLevelWithItsMountains()
        {
            using (var game = Editor())
            {
                // After beautify and the random coins, TestLevel's file must list the scene's
                // pieces in order in its n elements, and leaving out the mountains, the original
                // seven pieces remain.
                game.Do("tap RandomBeautifyButton");
                game.Do("tap RandomCoinsButton");

                XDocument saved = XDocument.Load(LevelFile(game, "TestLevel"));
                Assert.Equal(saved.Descendants("n").Select(n => n.Value), Pieces(game).Select(p => p.GetComponent<ItemOriginComponent>().prefabName));
                Assert.Equal(7, Pieces(game).Count(p => !p.CompareTag("Mountain")));
            }
        }

        [Fact]
        public void AnalysisSumsEachLevelsRoadsCoinsAndCheckpoints()
        {
            using (var game = Editor())
            {
                // The analysis writes one LevelInfo for each of the six level files and then
                // leaves the editor's level empty.
                game.Do("tap AnalyzeButton");

                XDocument info = XDocument.Load(Path.Combine(game.SaveFolder, "LevelInfo", "LevelInfo.xml"));
                Assert.Equal(6, info.Descendants("LevelInfo").Count());
                foreach (XElement level in info.Descendants("LevelInfo"))
                {
                    // The n value loses its first five characters, because LevelFile adds the
                    // Level prefix back when it builds the path.
                    string[] pieces = XDocument.Load(LevelFile(game, level.Element("n").Value.Substring(5))).Descendants("n").Select(n => n.Value).ToArray();
                    int roads = pieces.Count(p => p.StartsWith("1_"));
                    int coins = pieces.Count(p => p == "Coin");
                    // bt must be 0.6 for each 1_ road, parsed with the invariant culture; ccc is
                    // the coin count, scc is 15 per coin plus 5 (two coins give 35), and cpc
                    // counts the checkpoints.
                    Assert.Equal(roads * 0.6f, float.Parse(level.Element("bt").Value, System.Globalization.CultureInfo.InvariantCulture), 3);
                    Assert.Equal(coins, int.Parse(level.Element("ccc").Value));
                    Assert.Equal(coins * 15 + 5, int.Parse(level.Element("scc").Value));
                    Assert.Equal(pieces.Count(p => p == "CheckPoint"), int.Parse(level.Element("cpc").Value));
                }
                Assert.Empty(Pieces(game));
            }
        }

        /// <summary>
        /// The test button plays without a car, while Shift+Return also puts the Player-tagged car
        /// at the start line's StartPoint; without the car, no such object exists and the position
        /// compares as null.
        /// </summary>
        [Theory]
        [InlineData("tap TestButton", false)]
        [InlineData("key LeftShift+Return", true)]
        public void TestPlayOpensTheEditedLevelWithTheCarWhenAskedAndExitReturnsToTheEditor(string test, bool withCar)
        {
            using (var game = Editor())
            {
                Load(game, "1");
                game.Do("tap FinishLine(Clone)");
                game.Do("key Space");
                game.Do(test);
                game.Wait(0.1f);

                Assert.NotNull(game.Find("TestLevelBootstrap"));
                // Level 1 plus the piece added by Space gives 16 pieces, kept both in play and
                // after Exit; the editor settings file must exist in the save folder during play.
                Assert.Equal(16, Pieces(game).Length);
                GameObject car = GameObject.FindGameObjectWithTag("Player");
                Assert.Equal(withCar ? game.Find("StartLine(Clone)/StartPoint").transform.position : (Vector3?)null, car?.transform.position);
                Assert.True(File.Exists(Path.Combine(game.SaveFolder, "SILEd", "EditorSettings", "Config.xml")));

                game.Do("tap ExitButton");
                game.Wait(0.1f);
                Assert.NotNull(game.Find("LevelEditorBootstrap"));
                Assert.Equal(16, Pieces(game).Length);
            }
        }
    }
}
