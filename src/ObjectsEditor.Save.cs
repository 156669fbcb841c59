/*
 * Writes the current level's editor objects back into its .tmx map file on disk. Save derives the
 * file name from Game1.CurrentLevel.Name, loads the XML, finds the first objectgroup whose first
 * attribute is LevelObjects, removes everything inside it, and rebuilds one object element for
 * each saveable LevelObject. Each element gets a name, a position scaled down by 4, an integer
 * size and a properties block whose entries depend on the object's runtime type. Some of those
 * entries are left out when they equal a fixed default or zero. A LevelProperties object holding
 * Game1's display flags and the level zone is appended last, the document is saved over the same
 * file, and the suffixed name is stored back on the level.
 */
using System;
using Steamworks;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml;
using System.Threading;
using System.Security.Cryptography;

namespace BlossomTales2
{
    public partial class ObjectsEditor
    {


        /// <summary>
        /// Takes no arguments and returns nothing. All input comes from Game1.CurrentLevel and
        /// Game1's static Show_ fields, and the only output is the rewritten file on disk plus the
        /// updated level name. Exceptions from loading or saving are not caught here and reach the
        /// caller; when Load fails, nothing has been written yet.
        /// </summary>
        public void Save()
        {
            // Both names start from the level's current name. A null Name would make the Contains
            // calls below throw before any file is touched.
            string theLevel = Game1.CurrentLevel.Name;
            // theLevel2 is used only for the load path and theLevel only for the save path. Both
            // receive the same text and the same suffix rule, so the file that is read is the file
            // that is overwritten.
            string theLevel2 = Game1.CurrentLevel.Name;
            // Appends the extension only when the text does not already contain ".tmx" anywhere:
            // "Cave1" becomes "Cave1.tmx", while "Cave1.tmx" stays as it is. The test is a
            // substring match, so a name with ".tmx" in its middle is also left unchanged.
            if (!theLevel.Contains(".tmx"))
            {
                theLevel += ".tmx";
            }

            // Applies the same rule to the load-path copy, so both strings end up identical.
            if (!theLevel2.Contains(".tmx"))
            {
                theLevel2 += ".tmx";
            }

             // By this point an empty level name has become exactly ".tmx". This check is
             // therefore what keeps a level with no name from loading or writing a file; in that
             // case the method does nothing at all.
             if (theLevel != "" && theLevel != ".tmx")
             {
                 // The whole map is loaded into memory and edited as a DOM. Tile layers and any
                 // other content outside the rebuilt object group are carried through to the saved
                 // file.
                 XmlDocument xml = new XmlDocument();
                 // The path is relative, so it resolves against the process's current working
                 // directory. XmlDocument.Load throws if the file is missing or is not well-formed
                 // XML.
                 xml.Load("Maps/" + theLevel2);
                 // ChildNodes[1] is the document's second top-level node. In a map file that
                 // begins with an XML declaration, this is the root map element, so the code
                 // depends on exactly one node preceding the root. The loop walks that element's
                 // direct children looking for the object layer.
                 for (int i = 0; i < xml.ChildNodes[1].ChildNodes.Count; i++)
             
                {
                    // A child qualifies only when it is an objectgroup element whose first
                    // attribute has the value LevelObjects. Attribute order in the file therefore
                    // matters, and any other object layers are left untouched.
                    if (xml.ChildNodes[1].ChildNodes[i].Name == "objectgroup" &&
                        xml.ChildNodes[1].ChildNodes[i].Attributes[0].Value == "LevelObjects")
                    {


                        //CLEAR ALL OBJECTS
                        while (xml.ChildNodes[1].ChildNodes[i].FirstChild != null)
                        {
                            // Repeatedly removes the first child until none remain, which empties
                            // the group without iterating over a collection that shrinks during
                            // removal. Every previous object in the layer is discarded here, so
                            // anything not re-added from LevelObjects below is gone from the saved
                            // map.
                            xml.ChildNodes[1].ChildNodes[i].RemoveChild(xml.ChildNodes[1].ChildNodes[i].FirstChild);
                        
                        
                        }


                        //ADD OBJECTS

                        foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                        {

                            // An object is written only if its name is non-empty, not null and not
                            // a lone newline, and SaveToMap is set. The group was just emptied, so
                            // objects failing this test are dropped from the map on save; an
                            // object named "" placed in the editor, for example, does not appear
                            // in the file.
                            if (lo.Name != "" && lo.Name != null && lo.Name != "\n" && lo.SaveToMap)
                            {
                             
                                // Each object becomes an object element with name, x, y, width and
                                // height attributes. The attributes are created here, filled
                                // below, and appended in that fixed order.
                                XmlElement spotObject = xml.CreateElement("object");
                                XmlAttribute objectName = xml.CreateAttribute("name");
                                XmlAttribute objectX = xml.CreateAttribute("x");
                                XmlAttribute objectY = xml.CreateAttribute("y");
                                XmlAttribute objectWidth = xml.CreateAttribute("width");
                                XmlAttribute objectHeight = xml.CreateAttribute("height");


                                objectName.Value = lo.Name;
                                
                                // The position is chosen by runtime type in an else-if chain, so
                                // the first matching test wins. A type deriving from one tested
                                // earlier would take the earlier branch. NPCs are placed by their
                                // first waypoint rather than by Position.
                                if (lo is NPC)
                                {
                                    // The first waypoint is halved, doubled and then divided by 4
                                    // to give the map x. With integer coordinates, the
                                    // halve-and-double step drops odd values to the next lower
                                    // even number before the division: 131 becomes 130, and 130 /
                                    // 4 writes 32. With floating-point coordinates the first two
                                    // steps cancel, and 130 writes 32.5.
                                    objectX.Value = (((((NPC)lo).wayPointPosition[0].X / 2)*2)/4).ToString();
                                    // The map y comes from the waypoint's Y component, using the
                                    // same halve, double and quarter steps as x.
                                    objectY.Value = (((((NPC)lo).wayPointPosition[0].Y /2)*2)/4).ToString();
                                }
                                else if (lo is NPC_2)
                                {
                                    // NPC_2 is placed the same way as NPC, from waypoint 0 scaled
                                    // down by 4.
                                    objectX.Value = (((((NPC_2)lo).wayPointPosition[0].X / 2)*2)/4).ToString();
                                    objectY.Value = ((((((NPC_2)lo).wayPointPosition[0].Y) / 2) *2)/4).ToString();
                                }
                                else if (lo is SpikeBall)
                                {
                                    // Spike balls, four-way lasers and moving platforms are placed
                                    // by their startPosition divided by 4. The saved point is
                                    // therefore where they begin, not where they are at save time;
                                    // a startPosition.X of 96 is written as "24".
                                    objectX.Value = ((((SpikeBall)lo).startPosition.X)/4).ToString();
                                    // For SpikeBall the map y is taken from startPosition.Y, while
                                    // the two branches below take it from startPosition.Z.
                                    objectY.Value = ((((SpikeBall)lo).startPosition.Y)/4).ToString();

                                }
                                else if (lo is FourWayLaser)
                                {
                                    objectX.Value = ((((FourWayLaser)lo).startPosition.X) / 4).ToString();
                                    // Here the map y comes from the Z component of startPosition,
                                    // in line with the default branch's use of Position.Z.
                                    objectY.Value = ((((FourWayLaser)lo).startPosition.Z) / 4).ToString();
                                }
                                else if (lo is MovingPlatform)
                                {
                                    objectX.Value = ((((MovingPlatform)lo).startPosition.X) / 4).ToString();
                                    objectY.Value = ((((MovingPlatform)lo).startPosition.Z) / 4).ToString();
                                }

                                else
                                {
                                    // All other objects use their current Position, with X giving
                                    // the map x and Z giving the map y. The same halve, double and
                                    // quarter steps as for NPCs apply, so a Position.Z of 64
                                    // writes "16".
                                    objectX.Value = ((lo.Position.X / 2) * 2 / 4).ToString();
                                    objectY.Value = ((lo.Position.Z / 2) * 2 / 4).ToString();
                                }
                                // Width and height are Size.X and Size.Z cast to int, which drops
                                // any fraction toward zero: 14.9 is written as "14". Size.Y never
                                // goes into these attributes and appears only as a property for
                                // some types below.
                                objectWidth.Value = ((int)lo.Size.X).ToString();
                                objectHeight.Value = ((int)lo.Size.Z).ToString();

                                // Attributes are appended in name, x, y, width, height order, so
                                // every saved object lists them the same way.
                                spotObject.Attributes.Append(objectName);
                                spotObject.Attributes.Append(objectX);
                                spotObject.Attributes.Append(objectY);
                                spotObject.Attributes.Append(objectWidth);
                                spotObject.Attributes.Append(objectHeight);
                                //now append all the CUSTOM properties like ID numbers for enemies
                                XmlElement objectProperties = xml.CreateElement("properties");

                                // A properties element is built for every saved object and
                                // appended even if nothing is added to it. IDNumber and SecondID
                                // apply to every type and are written only when non-zero, so an
                                // object with IDNumber 0 gets no IDNumber entry at all.
                                if (lo.IDNumber != 0)
                                {
                                    // createObjectProperty is given the document, a property name
                                    // and the value already turned into a string. Its result is
                                    // appended to this object's properties, and every entry below
                                    // uses the same call shape.
                                    objectProperties.AppendChild(createObjectProperty(xml, "IDNumber", lo.IDNumber.ToString()));

                                }
                                if (lo.SecondID != 0)
                                {
                                    objectProperties.AppendChild(createObjectProperty(xml, "SecondID", lo.SecondID.ToString()));

                                }
                          
                                //doors
                                if (lo is Door)
                                {
                                    // From here, one branch of a long else-if chain adds the
                                    // type-specific entries. Only the first branch whose type test
                                    // matches runs, so a type must be tested before any base type
                                    // it derives from. Doors store their size, the X and Y of
                                    // Velocity, and the name of the level they lead to.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    // ToString is called on nextLevelName directly, so it must not
                                    // be null when a door is saved.
                                    objectProperties.AppendChild(createObjectProperty(xml, "nextLevelName", ((Door)lo).nextLevelName.ToString()));

                                }
                                //collisions
                                else if (lo is CollisionRect)
                                {
                                    // Collision rectangles store only their size as properties.
                                    // This repeats the width and height attributes, but without
                                    // the int truncation.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                }
                                else if (lo is PickUpableGeneric || lo is DragableGeneric)
                                {
                                    // Pick-up-able and draggable objects share this branch: sprite
                                    // row, size, sprite centre, whether they are breakable, and
                                    // their health.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));                                 
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CenterX", lo.Center.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CenterY", lo.Center.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Breakable", lo.Breakable.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Health", lo.Health.ToString()));
                                    // The two PickUpableGeneric tests are separate. Such an object
                                    // always gets PUG_permanent followed by PUG_drop, and a
                                    // DragableGeneric gets neither.
                                    if (lo is PickUpableGeneric)
                                    {
                                        
                                        objectProperties.AppendChild(createObjectProperty(xml, "PUG_permanent", ((PickUpableGeneric)lo).permanent.ToString()));
                                    }
                                    if (lo is PickUpableGeneric)
                                    {

                                        objectProperties.AppendChild(createObjectProperty(xml, "PUG_drop", ((PickUpableGeneric)lo).dropSpecific.ToString()));
                                    }
                                }

                                //NPCS
                                else if (lo is NPC)
                                {

                                    // NPC size and centre entries are written only when they
                                    // differ from fixed values: SizeX when not 14, SizeZ when not
                                    // 4, and CenterX when not 8. An NPC with a Size.X of 14
                                    // therefore has no SizeX entry.
                                    if (lo.Size.X != 14)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    }
                                    if (lo.Size.Z != 4)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    }
                                    if (lo.Center.X != 8)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "CenterX", lo.Center.X.ToString()));
                                    }
                                    if (lo.Center.X != 14)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "CenterY", lo.Center.Y.ToString()));
                                    }                              
                                    // Velocity X and Z are always written. They are followed by
                                    // the X and Y of waypoints 0 to 2 under keys numbered 1 to 3,
                                    // so wayPointPosition must hold at least three entries or the
                                    // indexing fails.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointPos1X", ((NPC)lo).wayPointPosition[0].X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointPos1Y", ((NPC)lo).wayPointPosition[0].Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointPos2X", ((NPC)lo).wayPointPosition[1].X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointPos2Y", ((NPC)lo).wayPointPosition[1].Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointPos3X", ((NPC)lo).wayPointPosition[2].X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointPos3Y", ((NPC)lo).wayPointPosition[2].Y.ToString()));

                                    // Each waypoint action is written only when it is non-zero.
                                    // For example, actions {0, 2, 0} produce just wayPointAction2
                                    // = 2.
                                    if (((NPC)lo).wayPointAction[0] != 0)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "wayPointAction1", ((NPC)lo).wayPointAction[0].ToString()));
                                    }
                                    if (((NPC)lo).wayPointAction[1] != 0)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "wayPointAction2", ((NPC)lo).wayPointAction[1].ToString()));
                                    }
                                    if (((NPC)lo).wayPointAction[2] != 0)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "wayPointAction3", ((NPC)lo).wayPointAction[2].ToString()));
                                    }
                                    // The three xFirst flags are always written, one per waypoint,
                                    // numbered 1 to 3 like the positions.
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointXFirst1", ((NPC)lo).xFirst[0].ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointXFirst2", ((NPC)lo).xFirst[1].ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "wayPointXFirst3", ((NPC)lo).xFirst[2].ToString()));

                                    // talkP1 holds linePointer and is omitted when that value is
                                    // 0.
                                    if (((NPC)lo).linePointer != 0)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "talkP1", ((NPC)lo).linePointer.ToString()));
                                    }                                 
                                    
                                    // Travel distance, pattern, the FrameX frame, proximity radius
                                    // and proxInt are always written for NPCs, whatever their
                                    // values.
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPCtravelDistanceX", ((NPC)lo).travelDistance.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPCtravelDistanceY", ((NPC)lo).travelDistance.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPCpattern", ((NPC)lo).pattern.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPCframeX", ((NPC)lo).FrameX.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPCproxRadiusX", ((NPC)lo).proxRadius.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPCproxRadiusY", ((NPC)lo).proxRadius.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPCproxInt", ((NPC)lo).proxInt.ToString()));

                                }

                                else if (lo is NPC_2)
                                {
                                    // NPC_2 uses the same default-skipping rules for size and
                                    // centre as NPC.
                                    if (lo.Size.X != 14)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    }
                                    if (lo.Size.Z != 4)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    }
                                    if (lo.Center.X != 8)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "CenterX", lo.Center.X.ToString()));
                                    }
                                    if (lo.Center.X != 14)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "CenterY", lo.Center.Y.ToString()));
                                    }
                                    // Only VelocityX is stored for NPC_2, whereas NPC also stores
                                    // VelocityZ.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));

                                    // Writes one position pair and one action for each waypoint up
                                    // to TotalWayPoints, with keys numbered from 1. TotalWayPoints
                                    // = 2 yields NPC2wayPointPos1X, NPC2wayPointPos1Y,
                                    // NPC2wayPointAction1, then the same three entries for
                                    // waypoint 2. Unlike NPC, actions are written even when they
                                    // are 0. TotalWayPoints must not exceed the length of either
                                    // array, and a value of 0 or less writes no waypoint entries.
                                    for (int j = 0; j < ((NPC_2)lo).TotalWayPoints; j++)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "NPC2wayPointPos" + (j+1).ToString() +"X", ((NPC_2)lo).wayPointPosition[j].X.ToString()));
                                        objectProperties.AppendChild(createObjectProperty(xml, "NPC2wayPointPos" + (j + 1).ToString() + "Y", ((NPC_2)lo).wayPointPosition[j].Y.ToString()));
                                        objectProperties.AppendChild(createObjectProperty(xml, "NPC2wayPointAction" + (j + 1).ToString(), ((NPC_2)lo).wayPointAction[j].ToString()));
                                    }


                                    // The count itself is written after the waypoint entries.
                                    // NPC2talkP1 and NPC2pingPong follow and, unlike the NPC
                                    // fields, are written whatever their value.
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPC2totalWayPoints", ((NPC_2)lo).TotalWayPoints.ToString()));
                                   
                                        objectProperties.AppendChild(createObjectProperty(xml, "NPC2talkP1", ((NPC_2)lo).linePointer.ToString()));


                                        objectProperties.AppendChild(createObjectProperty(xml, "NPC2pingPong", ((NPC_2)lo).PingPong.ToString()));
                                   

                                    // The proximity radius, proxInt and the StartRandom flag close
                                    // the NPC_2 entries.
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPC2proxRadiusX", ((NPC_2)lo).proxRadius.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPC2proxRadiusY", ((NPC_2)lo).proxRadius.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPC2proxInt", ((NPC_2)lo).proxInt.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "NPC2startRandom", ((NPC_2)lo).StartRandom.ToString()));
                                    


                                }

                                else if (lo is CameraOverrider)
                                {
                                    // Camera overriders store their trigger size, the override
                                    // position, the zoom, ROC and POC values, whether to follow
                                    // the player on each axis, and the minimum and maximum
                                    // position on each axis, all under the short keys shown.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "opX", ((CameraOverrider)lo).overridePosition.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "opY", ((CameraOverrider)lo).overridePosition.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "oZoom", ((CameraOverrider)lo).overrideZoom.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "oROC", ((CameraOverrider)lo).overrideROC.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "oPOC", ((CameraOverrider)lo).overridePOC.ToString()));

                                    objectProperties.AppendChild(createObjectProperty(xml, "followPX", ((CameraOverrider)lo).followPlayerX.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "followPY", ((CameraOverrider)lo).followPlayerY.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "minPX", ((CameraOverrider)lo).minXPosition.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "minPY", ((CameraOverrider)lo).minYPosition.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "maxPX", ((CameraOverrider)lo).maxXPosition.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "maxPY", ((CameraOverrider)lo).maxYPosition.ToString()));  

                                }

                                //MORE OBJECT TYPES

                                else if (lo is MovingPlatform)
                                {
                                    // Moving platforms store their row, wait time, travel
                                    // distance, start corner, speed, IDNum and one-way flag.
                                    // MP_startPositionX and MP_startPositionY hold the raw X and Y
                                    // of startPosition, while the x and y attributes hold X and Z
                                    // divided by 4. For a startPosition of (64, 0, 32), the
                                    // attributes read 16 and 8 and the properties read 64 and 0.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_waitTime",
                                                                                      ((MovingPlatform) lo).WAIT_TIME.
                                                                                          ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_travelDistanceX",
                                                                                      ((MovingPlatform) lo).
                                                                                          travelDistance.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_travelDistanceY",
                                                                                      ((MovingPlatform) lo).
                                                                                          travelDistance.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_startPositionX",
                                                                                      ((MovingPlatform) lo).startPosition
                                                                                          .X.
                                                                                          ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_startPositionY",
                                                                                      ((MovingPlatform) lo).startPosition
                                                                                          .Y.
                                                                                          ToString()));

                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_startCorner",
                                                                                      ((MovingPlatform) lo).startCorner.
                                                                                          ToString()));

                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_speed",
                                                                                      ((MovingPlatform) lo).speed.ToString
                                                                                          ()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_IDNum",
                                                                                      ((MovingPlatform) lo).IDNum.ToString
                                                                                          ()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "MP_OneWay",
                                                                                      ((MovingPlatform) lo).OneWay.
                                                                                          ToString()));
                                    
                                }
                                else if (lo is SwitchHit)
                                {
                                    // Hit switches store all three Velocity components, the timer
                                    // flag, the wait time, InitCheckNum under the key InitNum, and
                                    // the group flag.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SH_hasTimer", ((SwitchHit)lo).HasTimer.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SH_waitTime", ((SwitchHit)lo).WaitTime.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "InitNum", lo.InitCheckNum.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SH_group", ((SwitchHit)lo).isGroup.ToString()));
                              
                                }
                                else if (lo is SwitchPressure)
                                {
                                    // Pressure switches store only their row and their group flag.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SP_group", ((SwitchPressure)lo).isGroup.ToString()));
                                }
                                else if (lo is ArrowTrap)
                                {
                                    // Arrow traps store only Velocity.X.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                }
                                else if (lo is FadeInOutPlatform)
                                {
                                    // Fade-in-out platforms store all three Velocity components.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                }
                                else if (lo is RaisingWall)
                                {
                                    // Raising walls store their row and Size.Y, the Y size that
                                    // the width and height attributes do not carry.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));

                                }
                                else if (lo is DoorGate)
                                {
                                    // Door gates store Velocity X and Y, InitNum, their row and
                                    // their sprite centre.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "InitNum", lo.InitCheckNum.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CenterX", lo.Center.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CenterY", lo.Center.Y.ToString()));
                                  
                                }
                                else if (lo is FlipRect)
                                {
                                    // FlipRect stores its size and the bigone flag under the key
                                    // FRbigone.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FRbigone", ((FlipRect)lo).bigone.ToString()));
                                }
                                else if (lo is Sign)
                                {
                                    // Signs store their size and Velocity.X.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                }
                                else if (lo is BombableGeneric)
                                {
                                    // Bombable objects write each size and centre component only
                                    // when it differs from 16, 16, 10, 16 and 39 for SizeX, SizeY,
                                    // SizeZ, CenterX and CenterY. VelocityX is written only when
                                    // non-zero. A bombable object with exactly those values and
                                    // zero velocity gets only the IDNumber and SecondID entries.
                                    if (lo.Size.X != 16)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    }
                                    if (lo.Size.Y != 16)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                    }
                                    if (lo.Size.Z != 10)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    }
                                    if (lo.Center.X != 16)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "CenterX", lo.Center.X.ToString()));
                                    }
                                    if (lo.Center.Y != 39)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "CenterY", lo.Center.Y.ToString()));
                                    }      
                                    if (lo.Velocity.X != 0)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    }
                                }
                                else if (lo is SpawnRectangle)
                                {
                                    // Spawn rectangles store their size, all three Velocity
                                    // components and the PlayerSlideOff value.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "PlayerSlideOff", lo.PlayerSlideOff.ToString()));


                                    // Next come three SpawnRectangle values under the SR_ keys:
                                    // SwitchRaisingWalls, DeleteForever and openDoors.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SR_switchWalls", ((SpawnRectangle)lo).SwitchRaisingWalls.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SR_deleteForever", ((SpawnRectangle)lo).DeleteForever.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SR_openDoors", ((SpawnRectangle)lo).openDoors.ToString()));
                                }
                                else if (lo is CuttableGeneric)
                                {
                                    // Cuttable objects store their row, Collidable, size, health
                                    // and sprite centre.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Collidable", lo.Collidable.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Health", lo.Health.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CenterX", lo.Center.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CenterY", lo.Center.Y.ToString()));

                                }
                                else if (lo is Emitor)
                                {
                                    // Emitor is the one type that stores Position.Y, the component
                                    // the x and y attributes leave out. Its size and all three
                                    // Velocity components follow.
                                    objectProperties.AppendChild(createObjectProperty(xml, "PositionY", lo.Position.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));

                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));


                                }
                                else if (lo is CantLeaveBox)
                                {
                                    // Cant-leave boxes store their size and InitNum.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "InitNum", lo.InitCheckNum.ToString()));
                                }
                                else if (lo is SpikeBall)
                                {
                                    // Spike balls store all three Velocity components; their
                                    // position was already taken from startPosition above.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                }
                                else if (lo is RotatingThing)
                                {
                                    // Rotating things store all three Velocity components. The
                                    // next branch, for BreakAwayPlatform, adds nothing, so those
                                    // platforms carry only IDNumber and SecondID.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                }
                                else if (lo is BreakAwayPlatform)
                                {
                                }
                                else if (lo is FourWayLaser)
                                {

                                    // Four-way lasers store four direction flags, travel distance,
                                    // pattern, start corner and speed. As with moving platforms,
                                    // their position attributes came from the X and Z of
                                    // startPosition.
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLup", ((FourWayLaser)lo).up.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLdown", ((FourWayLaser)lo).down.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLleft", ((FourWayLaser)lo).left.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLright", ((FourWayLaser)lo).right.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLtravX", ((FourWayLaser)lo).travelDist.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLtravY", ((FourWayLaser)lo).travelDist.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLpattern", ((FourWayLaser)lo).pattern.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLstartCorner", ((FourWayLaser)lo).startCorner.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FWLspeed", ((FourWayLaser)lo).speed.ToString()));

                                }
                                else if (lo is KeyDoor)
                                {
                                    // Key doors store only Size.Y.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                }
                                else if (lo is CameraOverrideObject)
                                {
                                    // Camera override objects store Velocity X and Y.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                }
                                else if (lo is FloorFireJet)
                                {
                                    // Floor fire jets store all three Velocity components.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                }
                                else if (lo is EnemySpawner)
                                {
                                    // Enemy spawners store their size and all three Velocity
                                    // components.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                }
                                else if (lo is RollingBallGenerator)
                                {
                                    // Rolling ball generators write VelocityY before VelocityX;
                                    // this order only affects how the entries appear in the file.
                                    // Timer is stored last.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Timer", lo.Timer.ToString()));
                                }
                                else if (lo is PushBlock)
                                {
                                    // Push blocks store their row and the stuck flag under
                                    // PBstuck.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "PBstuck", ((PushBlock)lo).stuck.ToString()));
                                }
                                else if (lo is WasteSkull)
                                {
                                    // Waste skulls store their rotation under WS_rot and Size.Y.
                                    // Unlike SA_rot below, this rotation is written without an int
                                    // cast.
                                    objectProperties.AppendChild(createObjectProperty(xml, "WS_rot", ((WasteSkull)lo).rotation.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                }

                                else if (lo is BombableWall)
                                {
                                    // Bombable walls store only Velocity.X.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                }
                                else if (lo is Statue)
                                {
                                    // Statues, like the dialog spawn rectangles below, store only
                                    // their size.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                }
                                else if (lo is SpawnDialogRect)
                                {
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                }
                                else if (lo is SwitchArrow)
                                {
                                    // Arrow switches store the same entries as hit switches: three
                                    // Velocity components, the timer flag, wait time, InitNum and
                                    // group. They add a rotation.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SA_hasTimer", ((SwitchArrow)lo).HasTimer.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SA_waitTime", ((SwitchArrow)lo).WaitTime.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "InitNum", lo.InitCheckNum.ToString()));
                                    // The rotation is cast to int before writing, so any fraction
                                    // is dropped toward zero: 2.7 is written as "2" and -1.5 as
                                    // "-1".
                                    objectProperties.AppendChild(createObjectProperty(xml, "SA_rot", ((int)((SwitchArrow)lo).rotation).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SA_group", ((SwitchArrow)lo).isGroup.ToString()));
                                }
                                else if (lo is PuzzlePlatform)
                                {
                                    // Puzzle platforms store their frame and row.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                }
                                else if (lo is BuriedTreasure)
                                {
                                    // Buried treasure stores Velocity X and Y.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                }
                                else if (lo is SingingStone)
                                {
                                    // Singing stones store only their row; fire pots below store
                                    // only their frame.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                }
                                else if (lo is FirePot)
                                {
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));
                                }
                                else if (lo is BurnableGeneric)
                                {
                                    // Burnable objects always write VelocityX. They then apply the
                                    // same default-skipping rule as bombable objects: SizeX,
                                    // SizeY, SizeZ, CenterX and CenterY appear only when they
                                    // differ from 16, 16, 10, 16 and 39.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    if (lo.Size.X != 16)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    }
                                    if (lo.Size.Y != 16)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                    }
                                    if (lo.Size.Z != 10)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                    }
                                    if (lo.Center.X != 16)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "CenterX", lo.Center.X.ToString()));
                                    }
                                    if (lo.Center.Y != 39)
                                    {
                                        objectProperties.AppendChild(createObjectProperty(xml, "CenterY", lo.Center.Y.ToString()));
                                    }     

                                }
                                else if (lo is HealthRegenBox)
                                {
                                    // Health regen boxes store their size.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                }
                                else if (lo is FloorTilePuzzle)
                                {
                                    // Floor tile puzzles always store VelocityX and add SizeY only
                                    // when it is positive, so a zero or negative Size.Y is left
                                    // out.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                 if(lo.Size.Y > 0)
                                {
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                 }
                                }
                                else if (lo is MineCart)
                                {
                                    // Mine carts store their frame.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));
                                }
                                else if(lo is MineGate)
                                {
                                    // Mine gates store Velocity.Y and the level they lead to,
                                    // under the key GATEnextLevelName rather than the Door's
                                    // nextLevelName.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "GATEnextLevelName", ((MineGate)lo).nextLevelName.ToString()));
                                }

                                else if (lo is WaterGenerator)
                                {

                                    // Water generators store their frame; water rotators below
                                    // store their row and frame.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));
                                }
                                else if (lo is WaterRotator)
                                {
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));
                                }
                                else if (lo is FloorSaw)
                                {
                                    // Floor saws store all three Velocity components.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                }
                                else if (lo is RopeLadder)
                                {
                                    // Rope ladders store their frame.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));
                                }
                                else if (lo is SpinningOrbs)
                                {
                                    // Spinning orbs store Velocity X and Z and Size.Y.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                }

                                else if (lo is CemeteryGate)
                                {
                                    // Cemetery gates store Velocity.X.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                }
                                else if (lo is AlchemyPot)
                                {
                                    // Alchemy pots store their size.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                }
                                else if (lo is FortyFiveDegree)
                                {
                                    // FortyFiveDegree objects store all three size components,
                                    // including the Y that the attributes omit.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeX", lo.Size.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeZ", lo.Size.Z.ToString()));
                                }
                                else if (lo is FruitOverlay)
                                {
                                    // Fruit overlays store their frame.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));

                                }
                                else if (lo is WallCannon)
                                {
                                    // Wall cannons store Velocity.X.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                }
                                else if (lo is BarrierBridge)
                                {
                                    // Barrier bridges store Size.Y and Velocity.Z.
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));

                                }
                                else if (lo is WaterPipe)
                                {
                                    // Water pipes store Velocity.X; ExtendABridge below stores
                                    // Velocity X and Y.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                }
                                else if (lo is ExtendABridge)
                                {
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                }
                                else if (lo is TrackJunction)
                                {
                                    // Track junctions store six Avail values under TJ_a1 to TJ_a6,
                                    // then their frame.
                                    objectProperties.AppendChild(createObjectProperty(xml, "TJ_a1", ((TrackJunction)lo).Avail1.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "TJ_a2", ((TrackJunction)lo).Avail2.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "TJ_a3", ((TrackJunction)lo).Avail3.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "TJ_a4", ((TrackJunction)lo).Avail4.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "TJ_a5", ((TrackJunction)lo).Avail5.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "TJ_a6", ((TrackJunction)lo).Avail6.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));


                                }
                                else if (lo is MirrorPuzzleTile)
                                {
                                    // Mirror puzzle tiles store their frame.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));
                                }
                                else if (lo is SpikeLog)
                                {
                                    // Spike logs store all three Velocity components and Size.Y.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityY", lo.Velocity.Y.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "SizeY", lo.Size.Y.ToString()));
                                }
                                else if (lo is SwitchBasic)
                                {
                                    // Basic switches, like the foot switches below, store only
                                    // their row.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));

                                }
                                else if (lo is SwitchFoot)
                                {
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));

                                }
                                else if (lo is ConduitNode)
                                {
                                    // Conduit nodes store Velocity.X and four groundLaser entries.
                                    // Indices 0 to 3 are written as CN_laser1 to CN_laser4, so
                                    // groundLaser must have at least four elements.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CN_laser1", ((ConduitNode)lo).groundLaser[0].ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CN_laser2", ((ConduitNode)lo).groundLaser[1].ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CN_laser3", ((ConduitNode)lo).groundLaser[2].ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "CN_laser4", ((ConduitNode)lo).groundLaser[3].ToString()));

                                }
                                else if (lo is StraightOrTurn)
                                {
                                    // StraightOrTurn objects store their frame.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Frame", lo.Frame.ToString()));
                                }
                                else if (lo is SwitchLaser)
                                {
                                    // Laser switches store Velocity X and Z; laser shooters below
                                    // store only Velocity.Z.
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));

                                }
                                else if (lo is LaserShooter)
                                {                                  
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityZ", lo.Velocity.Z.ToString()));

                                }
                                else if (lo is SpinBridge)
                                {
                                    // Spin bridges store their row and Velocity.X.
                                    objectProperties.AppendChild(createObjectProperty(xml, "Row", lo.Row.ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "VelocityX", lo.Velocity.X.ToString()));                                
                                }
                                else if (lo is Firefly)
                                {
                                    // Fireflies store four path points, each X and Y cast to int.
                                    // The keys are numbered 0 to 3, not from 1 as the NPC keys
                                    // are. A first point of (40.8, 12.2) is written as FFPosX0 =
                                    // 40 and FFPosY0 = 12.
                                    objectProperties.AppendChild(createObjectProperty(xml, "FFPosX0", ((int)((Firefly)lo).positions[0].X).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FFPosY0", ((int)((Firefly)lo).positions[0].Y).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FFPosX1", ((int)((Firefly)lo).positions[1].X).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FFPosY1", ((int)((Firefly)lo).positions[1].Y).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FFPosX2", ((int)((Firefly)lo).positions[2].X).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FFPosY2", ((int)((Firefly)lo).positions[2].Y).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FFPosX3", ((int)((Firefly)lo).positions[3].X).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "FFPosY3", ((int)((Firefly)lo).positions[3].Y).ToString()));
                                }

                                else if (lo is Butterfly)
                                {
                                    // Butterflies use the same four-point layout as fireflies
                                    // under BF-prefixed keys. A type that matches no branch
                                    // reaches the end of the chain with only the IDNumber and
                                    // SecondID entries.
                                    objectProperties.AppendChild(createObjectProperty(xml, "BFPosX0", ((int)((Butterfly)lo).positions[0].X).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "BFPosY0", ((int)((Butterfly)lo).positions[0].Y).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "BFPosX1", ((int)((Butterfly)lo).positions[1].X).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "BFPosY1", ((int)((Butterfly)lo).positions[1].Y).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "BFPosX2", ((int)((Butterfly)lo).positions[2].X).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "BFPosY2", ((int)((Butterfly)lo).positions[2].Y).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "BFPosX3", ((int)((Butterfly)lo).positions[3].X).ToString()));
                                    objectProperties.AppendChild(createObjectProperty(xml, "BFPosY3", ((int)((Butterfly)lo).positions[3].Y).ToString()));
                                }
                       


                                // The properties element goes inside the object, and the object is
                                // appended to the emptied group. Objects therefore appear in the
                                // file in the order of LevelObjects.
                                spotObject.AppendChild(objectProperties);
                                xml.ChildNodes[1].ChildNodes[i].AppendChild(spotObject);
                            }



                        }

                        //NOW SPECIAL FOR OUR level PROPERTIES

                        XmlElement levelProperties = xml.CreateElement("object");
                        // After all objects, one extra object named LevelProperties is appended to
                        // the same group to carry level-wide settings. It is built fresh on every
                        // save, and the earlier clearing step removes the previous copy from the
                        // group.
                        XmlAttribute lpname = xml.CreateAttribute("name");
                        XmlAttribute lpX = xml.CreateAttribute("x");
                        XmlAttribute lpY = xml.CreateAttribute("y");
                        XmlAttribute lpwidth = xml.CreateAttribute("width");
                        XmlAttribute lpheight = xml.CreateAttribute("height");

                        lpname.Value = "LevelProperties";
                        // It is placed at -16, -16 with a 4 by 4 size. These fixed values are
                        // written as they stand, with no scaling.
                        lpX.Value = "-16";
                        lpY.Value = "-16";
                        lpwidth.Value = "4";
                        lpheight.Value = "4";
                        levelProperties.Attributes.Append(lpname);
                        levelProperties.Attributes.Append(lpX);
                        levelProperties.Attributes.Append(lpY);
                        levelProperties.Attributes.Append(lpwidth);
                        levelProperties.Attributes.Append(lpheight);
                        //now append all the levelProperties

                        XmlElement lproperties = xml.CreateElement("properties");
                        // The Show_ values are read from Game1's static fields at save time, so
                        // they record whatever is currently switched on in the game.
                        lproperties.AppendChild(createObjectProperty(xml, "Show_Clouds", Game1.Show_Clouds.ToString()));
                        lproperties.AppendChild(createObjectProperty(xml, "Show_Birds", Game1.Show_Birds.ToString()));
                        lproperties.AppendChild(createObjectProperty(xml, "Show_Rain", Game1.Show_Rain.ToString()));
                        lproperties.AppendChild(createObjectProperty(xml, "Show_Fog", Game1.Show_Fog.ToString()));
                        lproperties.AppendChild(createObjectProperty(xml, "Show_Beams", Game1.Show_Beams.ToString()));
                        lproperties.AppendChild(createObjectProperty(xml, "Show_Overlay", Game1.Show_Overlay.ToString()));
                        lproperties.AppendChild(createObjectProperty(xml, "Show_Butterflies", Game1.Show_Butterflies.ToString()));
                        // Show_HUD is the last display flag. The ZONE entry that follows stores
                        // (int)Game1.CurrentLevel.Zone, which for an enum is its numeric value.
                        lproperties.AppendChild(createObjectProperty(xml, "Show_HUD", Game1.Show_HUD.ToString()));

                        //ZONE
                        lproperties.AppendChild(createObjectProperty(xml, "ZONE", ((int)Game1.CurrentLevel.Zone).ToString()));

                        // The level entries are attached, and this object is appended after the
                        // loop, so it follows every object saved in this call.
                        levelProperties.AppendChild(lproperties);
                        xml.ChildNodes[1].ChildNodes[i].AppendChild(levelProperties);
                        // Stops the search at the first LevelObjects group. If the file holds
                        // none, the loop ends without changes, and the save below rewrites the
                        // loaded document as it is.
                        break;




                    }
                }
                // Overwrites the map file that was loaded earlier, using the suffixed name.
                xml.Save("Maps/" + theLevel);
                // Stores the suffixed name on the level: "Cave1" becomes "Cave1.tmx". Later saves
                // find the suffix already present and leave the name unchanged.
                Game1.CurrentLevel.Name = theLevel;//make sure
             }

            

        }
    }

}
