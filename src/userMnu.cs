/*
 * Builds owner-drawn popup menus from borderless WinForms forms. menuitems objects form a tree of
 * entries with text, tag, handler, colours and children. userMenu copies one level of that tree
 * into a fixed array, lays the rows out in loadMenu, and paints them into a back-buffer bitmap
 * that is copied onto its form. Mouse moves pick the row under the pointer and open a child
 * userMenu beside it when that row has children. Clicks run the row's handler. Showing and
 * disposing menus updates static state on Quran (menuCount, menuMain, menuSub, CloseMenuID and
 * frmBoard.timer2).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuranNavigator
{
    /// <summary>
    /// Holds only the two nested types and has no members of its own.
    /// </summary>
    public class userMnu
    {
        /// <summary>
        /// One node of a menu tree; children sit in child, which is grown by one slot per addChild,
        /// and each child points back through parent.
        /// </summary>
        public class menuitems
        {
            public string Text;
            /// <summary>
            /// Compared with == by selectChild, findItem and findItemFromTagName, so matching is
            /// ordinal string equality.
            /// </summary>
            public string Tag;
            public int Index;
            /// <summary>
            /// Drives both the selectColor strip and the check image in paintImage; in check style
            /// a click makes it the only selected child of its parent.
            /// </summary>
            public bool Selected;
            /// <summary>
            /// Invoked with the item itself as sender and null event args; rows that have children
            /// never invoke it.
            /// </summary>
            public EventHandler ClickEventHandler;
            /// <summary>
            /// Set by addChild and cleared by clearChild; it draws the arrow, opens a submenu on
            /// hover and makes clicks on the row do nothing.
            /// </summary>
            public bool isExistChild;
            /// <summary>
            /// Copied into the userMenu that is built for this item's children.
            /// </summary>
            public bool isCheckStyle;
            public menuitems[] child;
            /// <summary>
            /// After each addChild the length of child equals childcount; the loops here use
            /// childcount as the bound.
            /// </summary>
            public int childcount;
            public menuitems parent;
            /// <summary>
            /// Row rectangle in menu content coordinates, filled by loadMenu and read for hit
            /// testing and painting.
            /// </summary>
            public RectangleF bk;
            public System.Drawing.Font Font;

            /// <summary>
            /// Hidden items get no new rectangle and are neither hit-tested nor drawn, but loadMenu
            /// still measures their text when sizing the width.
            /// </summary>
            public bool Visible;
            public bool Enable;
            /// <summary>
            /// Copied to the submenu when this item's children are shown, so it colours this item's
            /// children rather than the item itself.
            /// </summary>
            public bool useChildColor;

            public Color BackColor;
            public Color ForeColor;

            /// <summary>
            /// Draws a 20-pixel-wide block in barColor at x = 30 on the row.
            /// </summary>
            public bool barVisible;
            public Color barColor;
            /// <summary>
            /// Drawn at x = 3 on the row's top edge, after the check image, so it covers it.
            /// </summary>
            public Image Icon;

            /// <summary>
            /// The addChild overloads all fall through to the seven-argument one; missing values
            /// come from this item: empty tag, no handler, and this item's BackColor, ForeColor and
            /// Font.
            /// </summary>
            public void addChild(String txt)
            {
                addChild(txt, "");
            }

            public void addChild(String txt, String tag)
            {
                addChild(txt, tag, null);
            }

            public void addChild(String txt, String tag, EventHandler handler)
            {
                addChild(txt, tag, handler, this.BackColor);
            }
            public void addChild(String txt, String tag, EventHandler handler, Font font)
            {
                addChild(txt, tag, handler, this.BackColor, this.ForeColor, font);
            }

            public void addChild(String txt, String tag, EventHandler handler, Color BackColor)
            {
                addChild(txt, tag, handler, BackColor, this.ForeColor);
            }

            public void addChild(String txt, String tag, EventHandler handler, Color backColor, Color foreColor)
            {
                addChild(txt, tag, handler, backColor, foreColor, this.Font);
            }

            /// <summary>
            /// The new item's constructor first sets settings-based defaults (Visible true, zoomed
            /// Tahoma font); the given values then replace the colours and font.
            /// </summary>
            public void addChild(String txt, String tag, EventHandler handler, Color backColor, Color foreColor, Font font)
            {
                menuitems thisMenuItem = new menuitems();
                thisMenuItem.Text = txt;
                thisMenuItem.Tag = tag;
                thisMenuItem.Selected = false;
                thisMenuItem.isExistChild = false;

                thisMenuItem.BackColor = backColor;
                thisMenuItem.ForeColor = foreColor;

                thisMenuItem.Font = font;

                thisMenuItem.Enable = true;
                thisMenuItem.ClickEventHandler = handler;
                addChild(thisMenuItem);
            }

            /// <summary>
            /// Array.Resize copies the array on every call, growing it by exactly one; on a null
            /// array it makes a new one. The item's parent link is overwritten, so adding one item
            /// to two parents leaves it pointing at the last.
            /// </summary>
            public void addChild(menuitems subitem)
            {
                childcount++;
                Array.Resize(ref child, childcount);
                subitem.parent = this;
                child[childcount - 1] = subitem;
                isExistChild = true;
            }

            /// <summary>
            /// Linear membership test with ordinal string equality; an empty list yields false.
            /// </summary>
            private bool isExist(String txt, String[] txt2)
            {
                if (txt2.Length == 0) return false;
                for (int i = 0; i < txt2.Length; i++)
                {
                    if (txt == txt2[i])
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Only the array and count are reset; the former children still hold their parent
            /// link.
            /// </summary>
            public void clearChild()
            {
                child = null;
                childcount = 0;
                isExistChild = false;
            }

            /// <summary>
            /// Single selection: every child whose Tag equals tag is selected and all others are
            /// cleared, so two children sharing a tag both end up selected.
            /// </summary>
            public void selectChild(String tag)
            {
                if (childcount == 0) return;
                for (int i = 0; i < childcount; i++)
                {
                    menuitems thisMN = child[i];
                    if (thisMN.Tag == tag)
                    {
                        thisMN.Selected = true;
                    }
                    else
                    {
                        thisMN.Selected = false;
                    }
                }
            }

            /// <summary>
            /// Multi-selection: a child is selected when its Tag appears anywhere in the array,
            /// otherwise cleared.
            /// </summary>
            public void selectChild(String[] tag)
            {
                if (childcount == 0) return;
                for (int i = 0; i < childcount; i++)
                {
                    menuitems thisMN = child[i];
                    if (isExist(thisMN.Tag, tag))
                    {
                        thisMN.Selected = true;
                    }
                    else
                    {
                        thisMN.Selected = false;
                    }
                }
            }

            /// <summary>
            /// Font size is 10 × zoom truncated and clamped to 7..12; zoom 1.15 gives 11, zoom 1.5
            /// gives 15 clamped to 12, zoom 0.65 gives 6 raised to 7.
            /// </summary>
            public menuitems()
            {
                int fontSize = (int)(10 * QuranSetting.Default.zoom);
                if (fontSize < 7) fontSize = 7;
                if (fontSize > 12) fontSize = 12;
                this.Font = new System.Drawing.Font("Tahoma", fontSize);
                this.BackColor = QuranSetting.Default.BackColor;
                this.ForeColor = QuranSetting.Default.ForeColor;
                this.Selected = false;
                this.childcount = 0;
                this.Visible = true;
                this.useChildColor = false;
            }
        }

        /// <summary>
        /// One popup level: an array of items shown on its own borderless form, with a link to at
        /// most one open child popup and back to its parent popup.
        /// </summary>
        public class userMenu
        {
            public menuitems parent;
            public bool isCheckStyle = false;
            public Color bgBarColor = Color.Blue;
            /// <summary>
            /// Set from settings only by the parameterless constructor; showSubMenu copies both
            /// into child menus.
            /// </summary>
            public Color selectColor;
            public Color mouseOnColor;
            public Color bgColor = Color.WhiteSmoke;
            public bool useChildColor = false;


            /// <summary>
            /// Fixed capacity of 200 slots with nmyMenu as the count in use; addItem does no bounds
            /// check, so callers must stay under 200.
            /// </summary>
            public menuitems[] myMenu;
            public int nmyMenu;
            /// <summary>
            /// Null until loadMenu or ShowMenu creates it; dispose sets it back to null.
            /// </summary>
            public Form frmMenu;

            private Bitmap imgArrow;
            private Bitmap imgChk;

            /// <summary>
            /// Back buffer sized frmMenu.Width by menuHeight; paintImage remakes it when either
            /// changes.
            /// </summary>
            private Bitmap bt;
            private userMenu mySubMenu = null;
            private userMenu myParentMenu = null;
            /// <summary>
            /// curBK is the row under the pointer (-1 for none); lastBk is the previous one, so
            /// repainting and submenu opening happen only when the row changes.
            /// </summary>
            private int curBK = -1, lastBk = -1;
            private menuitems parentMenuitem;
            /// <summary>
            /// Full content height, which can exceed the form's height when the form scrolls.
            /// </summary>
            private int menuHeight;

            /// <summary>
            /// Top-level menu: items come through addItem, then ShowMenu builds and shows the form.
            /// </summary>
            public userMenu()
            {
                selectColor = QuranSetting.Default.BarSelectColor;
                mouseOnColor = QuranSetting.Default.BarMoveColor;
                myMenu = new menuitems[200];
                nmyMenu = 0;

                imgArrow = createArrow();
                imgChk = createChk();
            }

            /// <summary>
            /// Horizontal gradient from bgColor on the left to the settings' TitleBarColor on the
            /// right; paintImage uses a 25-pixel-wide strip of it down the left edge.
            /// </summary>
            private Bitmap createBar(int width, int height)
            {
                Bitmap b = new Bitmap(width, height);
                Graphics g = Graphics.FromImage(b);
                Rectangle rf = new Rectangle(0, 0, width, height);

                System.Drawing.Drawing2D.LinearGradientBrush lb =
                new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, width, height),
                bgColor, QuranSetting.Default.TitleBarColor,
                System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

                g.FillRectangle(lb, rf);
                lb.Dispose();
                g.Dispose();
                return b;
            }

            /// <summary>
            /// Column i is drawn from row i to row 6 − i (0..6, 1..5, 2..4), plus a horizontal
            /// stroke on row 3, forming a small right-pointing triangle.
            /// </summary>
            private Bitmap createArrow()
            {
                Bitmap b = new Bitmap(4, 7);
                Graphics g = Graphics.FromImage(b);
                for (int i = 0; i < 3; i++)
                {
                    g.DrawLine(new Pen(new SolidBrush(QuranSetting.Default.ForeColor), 1), i, i, i, 6 - i);
                }
                g.DrawLine(new Pen(new SolidBrush(QuranSetting.Default.ForeColor), 1), 0, 3, 3, 3);
                g.Dispose();
                return b;
            }

            /// <summary>
            /// A 19×19 tile with CheckBgColor at alpha 100, a frame, a two-stroke tick in
            /// CheckCheckColor and the same tick in black one pixel lower.
            /// </summary>
            private Bitmap createChk()
            {
                Bitmap b = new Bitmap(19, 19);
                Graphics g = Graphics.FromImage(b);
                g.Clear(Color.FromArgb(100, QuranSetting.Default.CheckBgColor.R, QuranSetting.Default.CheckBgColor.G, QuranSetting.Default.CheckBgColor.B));
                g.DrawRectangle(new Pen(new SolidBrush(QuranSetting.Default.CheckFrameColor), 1), 0, 0, 18, 18);

                g.DrawLine(new Pen(new SolidBrush(QuranSetting.Default.CheckCheckColor), 2), 6, 9, 8, 11);
                g.DrawLine(new Pen(new SolidBrush(QuranSetting.Default.CheckCheckColor), 2), 8, 11, 12, 7);
                g.DrawLine(new Pen(Brushes.Black, 1), 6, 10, 8, 12);
                g.DrawLine(new Pen(Brushes.Black, 1), 8, 12, 12, 8);
                g.Dispose();
                return b;
            }


            /// <summary>
            /// Submenu constructor: copies the parent item's children and builds a form at once;
            /// selectColor and mouseOnColor are left unset here, so showSubMenu fills them in.
            /// </summary>
            public userMenu(menuitems parentitem)
            {
                this.isCheckStyle = parentitem.isCheckStyle;
                doRefresh(parentitem);
                loadMenu();
            }

            /// <summary>
            /// Replaces the item array and rebuilds the arrow and check images; the items stored
            /// are the same objects as parentitem.child, so Selected changes here show up in the
            /// tree.
            /// </summary>
            public void doRefresh(menuitems parentitem)
            {
                this.parentMenuitem = parentitem;
                myMenu = new menuitems[200];
                nmyMenu = 0;
                imgArrow = createArrow();
                imgChk = createChk();

                clearItem();

                if (parentitem.childcount == 0) return;
                for (int i = 0; i < parentitem.childcount; i++)
                {
                    this.addItem(parentitem.child[i]);
                }

            }

            /// <summary>
            /// Cascades the colours down the open submenu chain and repaints; bgBarColor is only
            /// stored and passed on.
            /// </summary>
            public void setColor(Color newBgColor, Color newBarColor)
            {
                bgColor = newBgColor;
                bgBarColor = newBarColor;
                if (mySubMenu != null)
                {
                    mySubMenu.setColor(newBgColor, newBarColor);
                }
                paintImage();
            }


            /// <summary>
            /// Searches this level only; on a miss it returns a fresh default item rather than
            /// null, so callers must compare the Tag.
            /// </summary>
            public menuitems findItem(String tag)
            {
                menuitems result = new menuitems();
                if (nmyMenu == 0) return result;
                for (int i = 0; i < nmyMenu; i++)
                {
                    if (myMenu[i].Tag == tag)
                    {
                        return myMenu[i];
                    }
                }
                return result;
            }

            /// <summary>
            /// Depth-first search by Tag through child arrays, descending only when includeSubChild
            /// is set; a miss returns a fresh default item whose Tag is null.
            /// </summary>
            public menuitems findItemFromTagName(menuitems curmenu, String tag, bool includeSubChild)
            {
                menuitems result = new menuitems();
                if (curmenu.childcount == 0) return result;
                for (int i = 0; i < curmenu.childcount; i++)
                {
                    if (curmenu.child[i].Tag == tag)
                    {
                        return curmenu.child[i];
                    }
                    else
                    {
                        if (curmenu.child[i].childcount > 0)
                        {
                            if (includeSubChild)
                            {
                                result = findItemFromTagName(curmenu.child[i], tag, true);
                                if (result.Tag == tag)
                                {
                                    return result;
                                }

                            }
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Same depth-first search as findItemFromTagName, but matches on Text.
            /// </summary>
            public menuitems findItemFromTextName(menuitems curmenu, String text, bool includeSubChild)
            {
                menuitems result = new menuitems();
                if (curmenu.childcount == 0) return result;
                for (int i = 0; i < curmenu.childcount; i++)
                {
                    if (curmenu.child[i].Text == text)
                    {
                        return curmenu.child[i];
                    }
                    else
                    {
                        if (curmenu.child[i].childcount > 0)
                        {
                            if (includeSubChild)                            
                            {
                                result = findItemFromTextName(curmenu.child[i], text, true);
                                if (result.Text == text)
                                {
                                    return result;
                                }

                            }
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// The new item has default font and colours and no parent link.
            /// </summary>
            public void addItem(String text, String tag, EventHandler eventHandler, bool selected)
            {
                myMenu[nmyMenu] = new menuitems();
                myMenu[nmyMenu].Text = text;
                myMenu[nmyMenu].Tag = tag;
                myMenu[nmyMenu].ClickEventHandler = eventHandler;
                myMenu[nmyMenu].childcount = 0;
                myMenu[nmyMenu].child = null;
                myMenu[nmyMenu].isExistChild = false;
                myMenu[nmyMenu].Selected = selected;
                nmyMenu++;
            }

            /// <summary>
            /// Stores the given object itself, so later changes to it show in this menu.
            /// </summary>
            public void addItem(menuitems thisitem)
            {
                myMenu[nmyMenu] = thisitem;
                nmyMenu++;
            }

            /// <summary>
            /// Disposes the submenu chain first, then this form; menuCount drops once per form, and
            /// the null check on frmMenu stops a second call from decrementing again.
            /// </summary>
            public void dispose()
            {
                if (mySubMenu != null)
                {
                    mySubMenu.dispose();
                }
                if (frmMenu != null)
                {
                    frmMenu.Hide();
                    frmMenu.Dispose();
                    Quran.menuCount--;
                    frmMenu = null;
                }
            }

            /// <summary>
            /// Only resets the count; old references stay in the array until overwritten.
            /// </summary>
            public void clearItem()
            {
                nmyMenu = 0;
            }

            private void loadMenu()
            {
                loadMenu(true);
            }
            /// <summary>
            /// Layout pass: every row gets the widest text width + 10 and the tallest text height +
            /// 4, starting at y = 2 with a 30-pixel left margin. Two rows with text 14 pixels high
            /// give maxH 18, rows at 2..20 and 21..39, curY 39 and menuHeight 44.
            /// </summary>
            private void loadMenu(bool newLoad)
            {
                if (newLoad)
                {
                    // A form built before (by the constructor, or by ShowMenu when there was none)
                    // is released as this one replaces it.
                    if (frmMenu != null) frmMenu.Dispose();
                    frmMenu = new Form();
                    frmMenu.Width = 200;
                    frmMenu.Height = 200;
                    frmMenu.BackColor = Color.White;
                    frmMenu.FormBorderStyle = FormBorderStyle.None;
                    frmMenu.ShowInTaskbar = false;
                    frmMenu.Paint += new PaintEventHandler(frmMenu_Paint);
                    frmMenu.MouseMove += new MouseEventHandler(frmMenu_MouseMove);
                    frmMenu.Click += new EventHandler(frmMenu_Click);
                }

                int curY = 0, startY = 0, mw1 = 30;
                int maxW = 0;
                int maxH = 0;
                int i;
                float mw2, mh2;
                // Form graphics used only to measure text.
                Graphics mg = frmMenu.CreateGraphics();
                for (i = 0; i < nmyMenu; i++)
                {
                    SizeF textSize = mg.MeasureString(myMenu[i].Text, myMenu[i].Font);
                    mw2 = textSize.Width;
                    mh2 = textSize.Height;
                    if (mw2 > maxW) maxW = (int)mw2;
                    if (mh2 > maxH) maxH = (int)mh2;
                }
                mg.Dispose();
                maxW = maxW + 10;
                maxH = maxH + 4;
                startY = 2;
                int j;
                for (j = 0; j < nmyMenu; j++)
                {
                    if (myMenu[j].Visible == true)
                    {
                        // A separator takes no height of its own: it sits 2 pixels below the
                        // current startY, inside the next row's top.
                        if (myMenu[j].Text == "-")
                        {
                            myMenu[j].bk.X = mw1 + 2;
                            myMenu[j].bk.Y = startY + 2;
                            myMenu[j].bk.Width = maxW + 40;
                            myMenu[j].bk.Height = 1;
                        }
                        else
                        {
                            myMenu[j].bk.X = mw1;
                            myMenu[j].bk.Y = startY;
                            myMenu[j].bk.Width = maxW;
                            myMenu[j].bk.Height = maxH;
                            curY = (int)myMenu[j].bk.Y + (int)myMenu[j].bk.Height;
                            startY = startY + maxH + 1;

                        }
                    }
                }
                menuHeight = curY + 5;
                frmMenu.Width = maxW + mw1 + 10;
                // The form's height is capped at the working area and scrolling is switched on;
                // the 5-pixel label at menuHeight gives AutoScroll a control that reaches the
                // bottom of the painted content.
                if (menuHeight > Screen.PrimaryScreen.WorkingArea.Height)
                {
                    frmMenu.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    frmMenu.AutoScroll = true;
                    Label label = new Label();
                    label.Top = menuHeight;
                    label.Height = 5;
                    label.BackColor = Color.White;
                    label.Visible = true;
                    frmMenu.Controls.Add(label);
                }
                else
                {
                    frmMenu.Height = menuHeight;
                }
                paintImage();
            }

            /// <summary>
            /// Uses the row picked by the last MouseMove; rows with children only open submenus.
            /// After the handler runs, this menu repaints in check style and the parent menu
            /// repaints to show any change.
            /// </summary>
            private void frmMenu_Click(object sender, EventArgs e)
            {
                if (curBK < 0) return;
                if (myMenu[curBK].isExistChild) return;
                if (myMenu[curBK].ClickEventHandler != null)
                {
                    myMenu[curBK].ClickEventHandler(myMenu[curBK], null);
                    if (isCheckStyle)
                    {
                        for (int i = 0; i < myMenu[curBK].parent.childcount; i++)
                        {
                            myMenu[curBK].parent.child[i].Selected = false;
                        }
                        myMenu[curBK].Selected = true;
                        paintImage();
                    }
                    if (myParentMenu != null) myParentMenu.paintImage();
                }
            }

            /// <summary>
            /// Each move, even over no row, resets Quran.CloseMenuID to Quran.CloseMenuTick and
            /// turns timer2 on.
            /// </summary>
            private void frmMenu_MouseMove(object sender, MouseEventArgs e)
            {
                Quran.CloseMenuID = Quran.CloseMenuTick;
                if (!Quran.frmBoard.timer2.Enabled) Quran.frmBoard.timer2.Enabled = true;
                if (nmyMenu == 0) return;
                // AutoScrollPosition.Y is zero or negative, so this maps a client point to content
                // coordinates: scrolled 40 down, e.Y = 10 gives 50.
                int curPosY = e.Y - frmMenu.AutoScrollPosition.Y;
                int i;
                // Every row is checked without breaking; when the pointer is over no row, curBK
                // keeps its last value.
                for (i = 0; i < nmyMenu; i++)
                {
                    if (e.X >= 0 && e.X <= frmMenu.Width
                        && curPosY >= myMenu[i].bk.Y && curPosY <= (myMenu[i].bk.Y + myMenu[i].bk.Height)
                        && myMenu[i].Text != "-" && myMenu[i].Visible == true
                        )
                    {
                        curBK = i;
                        if (curBK != lastBk)
                        {
                            frmMenu_Paint(null, null);
                            // Opens the child popup 5 pixels in from this form's right edge, level
                            // with the row's top.
                            showSubMenu(curBK, frmMenu.Left + frmMenu.Width - 5, frmMenu.Top + (int)myMenu[curBK].bk.Top);

                        }
                        lastBk = curBK;
                    }
                }
            }

            /// <summary>
            /// Any open submenu is closed first, even when the new row has no children, so moving
            /// onto a plain row closes the previous one.
            /// </summary>
            public void showSubMenu(int bkid, int xPos, int yPos)
            {
                if (mySubMenu != null)
                {
                    mySubMenu.CloseMenu();
                    mySubMenu = null;
                }
                if (myMenu[bkid].isExistChild == false) return;

                mySubMenu = new userMenu(myMenu[bkid]);
                mySubMenu.bgBarColor = bgBarColor;
                mySubMenu.selectColor = selectColor;
                mySubMenu.mouseOnColor = mouseOnColor;
                mySubMenu.bgColor = bgColor;
                mySubMenu.useChildColor = myMenu[bkid].useChildColor;

                mySubMenu.myParentMenu = this;
                mySubMenu.ShowMenu(xPos, yPos);
            }

            public void CloseMenu()
            {
                dispose();
            }

            /// <summary>
            /// Adds the Left of the control, its parent and its grandparent; Left values 10, 20 and
            /// 100 give 130. Deeper ancestors are not counted, and with menuFrom 0 the board's Left
            /// is used instead.
            /// </summary>
            public int getXPos(Control ctl)
            {
                if (Quran.menuFrom == 0) return Quran.frmBoard.Left;
                int xpos = 0;

                if (ctl != null)
                {
                    if (ctl.Parent != null)
                    {
                        if (ctl.Parent.Parent != null)
                        {
                            xpos = xpos + ctl.Parent.Parent.Left;
                        }
                        xpos = xpos + ctl.Parent.Left;
                    }
                    xpos = xpos + ctl.Left;

                }
                return xpos;
            }

            /// <summary>
            /// Same sum as getXPos but over Top values.
            /// </summary>
            public int getYPos(Control ctl)
            {
                if (Quran.menuFrom == 0) return Quran.frmBoard.Top;
                int ypos = 0;

                if (ctl != null)
                {
                    if (ctl.Parent != null)
                    {
                        if (ctl.Parent.Parent != null)
                        {
                            ypos = ypos + ctl.Parent.Parent.Top;
                        }
                        ypos = ypos + ctl.Parent.Top;
                    }
                    ypos = ypos + ctl.Top;

                }

                return ypos;
            }

            /// <summary>
            /// An empty menu shows nothing and leaves the counters untouched; hover state is reset
            /// so the first move repaints.
            /// </summary>
            public void ShowMenu(int x, int y)
            {
                if (nmyMenu == 0) return;

                if (frmMenu == null) frmMenu = new Form();
                curBK = -1;
                lastBk = -1;

                loadMenu();

                int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
                int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
                // On right overflow the first menu sits flush with the right edge, and a submenu
                // moves to the left of menuMain, or flush right if that goes below 0. Screen 1280,
                // width 240, x 1100 gives x = 1040 for the first menu.
                if (x + frmMenu.Width > screenWidth)
                {
                if (Quran.menuCount == 0)
                {
                    x = screenWidth - frmMenu.Width;
                }
                else
                {
                    x = Quran.menuMain.Left - frmMenu.Width;
                }

                    if (x < 0)
                    {
                        x = screenWidth - frmMenu.Width;
                    }
                }
                // Vertical fit uses menuHeight; when the content is taller than the screen, y goes
                // negative and the line after raises it to 2.
                if (y + menuHeight > screenHeight)
                {
                    y = screenHeight - menuHeight;
                }
                if (y < 2) y = 2;
                frmMenu.Left = x;
                frmMenu.Top = y;
                frmMenu.Show(Quran.frmBoard);
                // menuCount counts open forms; the first records its bounds in menuMain and starts
                // the timer, and each later one overwrites menuSub.
                Quran.menuCount++;

                if (Quran.menuCount == 1)
                {
                    Quran.menuMain = new Rectangle(frmMenu.Left, frmMenu.Top, frmMenu.Width, frmMenu.Height);
                    Quran.CloseMenuID = Quran.CloseMenuTick;
                    Quran.frmBoard.timer2.Enabled = true;
                }
                else
                {
                    Quran.menuSub = new Rectangle(frmMenu.Left, frmMenu.Top, frmMenu.Width, frmMenu.Height);
                }
            }
            /// <summary>
            /// Redraws the whole menu into the back buffer, then copies it to the form shifted by
            /// the scroll offset.
            /// </summary>
            public void paintImage()
            {
                if (frmMenu == null) return;
                // The back buffer is made again when the width or menuHeight has changed since the
                // last paint.
                if (bt == null || bt.Width != frmMenu.Width || bt.Height != menuHeight)
                {
                    if (bt != null) bt.Dispose();
                    bt = new Bitmap(frmMenu.Width, menuHeight);
                }
                if (frmMenu == null) return;
                Graphics g = Graphics.FromImage(bt);
                g.Clear(bgColor);

                Bitmap bar = createBar(25, menuHeight);
                g.DrawImage(bar, 0, 0);
                bar.Dispose();

                // Per row: background, then the hover or selection fill, text 5 pixels down, arrow
                // at the rectangle's right end, check image at x = 4, colour bar, then icon.
                for (int i = 0; i < nmyMenu; i++)
                {
                    if (myMenu[i].Visible == true && myMenu[i].Text != "-")
                    {
                        SolidBrush br_bk = new SolidBrush(myMenu[i].BackColor);
                        SolidBrush br_color = new SolidBrush(myMenu[i].ForeColor);

                        // With useChildColor, each item's own BackColor and ForeColor are used.
                        // Otherwise every row uses the menu's background colour and the settings' text colour.
                        if (useChildColor)
                        {
                            g.FillRectangle(br_bk, myMenu[i].bk.Left - 5, myMenu[i].bk.Top, frmMenu.Width - 6, myMenu[i].bk.Height + 5);
                        }
                        else
                        {
                            g.FillRectangle(new SolidBrush(bgColor), myMenu[i].bk.Left - 5, myMenu[i].bk.Top, frmMenu.Width - 6, myMenu[i].bk.Height + 5);
                        }
                        // The hovered row gets mouseOnColor in place of the selection strip, but
                        // its check image is still drawn.
                        if (curBK == i)
                        {
                            g.FillRectangle(new SolidBrush(mouseOnColor), 3, myMenu[i].bk.Top, frmMenu.Width - 6, myMenu[i].bk.Height);
                            g.DrawRectangle(new Pen(Brushes.DarkGray, 1), 3, myMenu[i].bk.Top, frmMenu.Width - 6, myMenu[i].bk.Height);
                        }
                        else
                        {
                            if (myMenu[i].Selected)
                            {
                                g.FillRectangle(new SolidBrush(selectColor), myMenu[i].bk.Left - 2, myMenu[i].bk.Top + 4, frmMenu.Width - 6, myMenu[i].bk.Height);
                            }
                        }
                        if (useChildColor)
                        {
                            g.DrawString(myMenu[i].Text, myMenu[i].Font, br_color, new Point((int)myMenu[i].bk.X, (int)myMenu[i].bk.Y + 5));
                        }
                        else
                        {
                            g.DrawString(myMenu[i].Text, myMenu[i].Font, new SolidBrush(QuranSetting.Default.ForeColor), new Point((int)myMenu[i].bk.X, (int)myMenu[i].bk.Y + 5));
                        }

                        if (myMenu[i].isExistChild)
                        {
                            // The arrow is centred on the row: with height 18 and an arrow 7 high
                            // its top sits 5.5 pixels down, truncated to 5.
                            g.DrawImage(imgArrow, new Point((int)myMenu[i].bk.Left + (int)myMenu[i].bk.Width, (int)(myMenu[i].bk.Top + (myMenu[i].bk.Height - imgArrow.Height) / 2f)));
                        }
                        if (myMenu[i].Selected)
                        {
                            g.DrawImage(imgChk, new Point(4, (int)(myMenu[i].bk.Top + (myMenu[i].bk.Height - imgChk.Height) / 2f + 2)));
                        }

                        if (myMenu[i].barVisible)
                        {
                            Rectangle rect = new Rectangle(30, (int)(myMenu[i].bk.Top + (myMenu[i].bk.Height - imgChk.Height) / 2f + 2), 20, (int)(myMenu[i].bk.Height));
                            g.FillRectangle(new SolidBrush(myMenu[i].barColor), rect);
                        }
                        if (myMenu[i].Icon != null)
                        {
                            Point p = new Point(3, (int)myMenu[i].bk.Top);
                            g.DrawImage(myMenu[i].Icon, p);
                        }
                    }
                }
                // Separators are drawn after all rows, so row fills cannot cover them.
                for (int i = 0; i < nmyMenu; i++)
                {
                    if (myMenu[i].Visible == true && myMenu[i].Text == "-")
                    {
                        // Width is passed as the end x: with X = 32 and Width = maxW + 40 the line
                        // ends at maxW + 38, 2 pixels inside the form's width of maxW + 40.
                        g.DrawLine(new Pen(Brushes.DarkGray, 1), (int)myMenu[i].bk.X, (int)myMenu[i].bk.Y, (int)myMenu[i].bk.Width - 2, (int)myMenu[i].bk.Y);
                    }
                }
                // Two nested borders over the full content height: black outside, settings
                // ForeColor inside.
                g.DrawRectangle(new Pen(Brushes.Black, 1), 1, 1, frmMenu.Width - 3, menuHeight - 2);
                g.DrawRectangle(new Pen(new SolidBrush(QuranSetting.Default.ForeColor), 1), 2, 2, frmMenu.Width - 5, menuHeight - 4);
                Graphics fg = frmMenu.CreateGraphics();
                fg.DrawImage(bt, 0, frmMenu.AutoScrollPosition.Y);
                fg.Dispose();
                g.Dispose();
                GC.Collect();
            }

            /// <summary>
            /// Ignores the event's graphics and arguments, which lets MouseMove call it with nulls.
            /// </summary>
            private void frmMenu_Paint(object sender, PaintEventArgs e)
            {
                paintImage();
            }
        }
    }
}
