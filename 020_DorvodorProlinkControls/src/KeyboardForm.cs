/*
 * Provides a single shared on-screen keyboard form. It loads key layouts from an XML resource into
 * named views, paints the selected view, and turns taps into posted key messages. Mouse down picks
 * a key and sets how it looks. Mouse up then does one of four things: switches the view, hides the
 * form, latches a modifier through SetMods, or sends a character through SendKey, which also
 * composes dead keys and then releases latched modifiers with CancelMods. The modifier flags,
 * deadKey and deadChar are state shared by GetKeyText, GetModFlags and SendKey. Show shrinks the
 * nearest auto-scrolling Panel around the destination control so the keyboard does not cover it,
 * and Hide gives that height back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using Dorvodor.CE.Windows.Win32;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Controls.Properties;
using Size         = System.Drawing.Size;
using SizeF        = System.Drawing.SizeF;
using Point        = System.Drawing.Point;
using Rectangle    = System.Drawing.Rectangle;
using Color        = System.Drawing.Color;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using MouseButtons = System.Windows.Forms.MouseButtons;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using Panel = System.Windows.Forms.Panel;
using Screen = System.Windows.Forms.Screen;
using Keys = System.Windows.Forms.Keys;
using ScrollableControl = System.Windows.Forms.ScrollableControl;
using DockStyle = System.Windows.Forms.DockStyle;
using Control = System.Windows.Forms.Control;
using PaintEventArgs = System.Windows.Forms.PaintEventArgs;
using Encoding = System.Text.Encoding;
using Form = System.Windows.Forms.Form;
using StringReader = System.IO.StringReader;

namespace Dorvodor.Prolink.Controls
{
	internal class KeyboardForm : Form
	{
		#region Private Constants...
		/// <summary>
		/// OnResize clamps the height to this value and forces the width to MaximumWidth.
		/// </summary>
		private const int MaximumHeight = 230;
		private const int MaximumWidth  = 800;
		#endregion

		#region Private Static Fields...
		/// <summary>
		/// Created lazily by Instance and reset to null when the form is disposed, so the next
		/// access builds a fresh form.
		/// </summary>
		private static KeyboardForm instance;
		#endregion

		#region Private Fields...
		/// <summary>
		/// Icons drawn centred on the backspace, enter and hide keys; they are loaded only when the
		/// platform is not Win32NT, otherwise they stay null and no icon is drawn.
		/// </summary>
		private AlphaImage alphaImageBackspace;
		private AlphaImage alphaImageEnter;
		private AlphaImage alphaImageHide;
		private InputType inputType;
		private Control destinationControl;
		/// <summary>
		/// Pixels taken from the scrollable parent's height in Show and given back in Hide; zero
		/// means there is nothing to restore.
		/// </summary>
		private int heightAdjustment;
		/// <summary>
		/// Vertical scroll offset; each call to EnsureDestinationControlVisible only adds to it.
		/// </summary>
		private int scrollDelta;
		/// <summary>
		/// Dock style of the scrollable parent, saved while it is undocked; None means nothing is
		/// saved.
		/// </summary>
		private DockStyle dockStyle;
		/// <summary>
		/// Latched modifier flags; GetModFlags turns them into key-state flags for every posted
		/// message.
		/// </summary>
		private bool alt;
		private bool control;
		private bool shift;
		private bool capsLock;
		/// <summary>
		/// deadChar and deadKey are set by a dead keystroke and consumed by the next character
		/// SendKey emits.
		/// </summary>
		private char deadChar;
		private Key deadKey;
		/// <summary>
		/// Key under the pointer from mouse down until mouse up, or null.
		/// </summary>
		private Key selectedKey;
		/// <summary>
		/// Views by their name attribute; Add throws if two views share a name.
		/// </summary>
		private Dictionary<string, KeyboardView> keyboardViews;
		private string defaultView;
		/// <summary>
		/// Indexes keyboardViews for painting and hit tests, so it must name a loaded view before
		/// either runs.
		/// </summary>
		private string selectedView;
		private IContainer components;
		#endregion ...

		#region Private Constructors...
		private KeyboardForm()
		{
			InitializeComponent();

			if(Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				// Image loading must come after InitializeComponent call to initialize Win32Window...
				alphaImageBackspace = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Backspace.png");
				alphaImageEnter = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Enter.png");
				alphaImageHide = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Hide.png");
			}

			// selectedView is left unset here; LoadKeyboardLocale fills it from the XML
			// defaultView.
			this.inputType = InputType.Alpha;
			this.keyboardViews = new Dictionary<string, KeyboardView>();

			// Rebuilds the views whenever the resource culture changes.
			CustomResourceManager.Instance.CultureChanged += CustomResourceManager_CultureChanged;
		}
		#endregion

		#region Public Events...
		/// <summary>
		/// Occurs when a key needs to be drawn.
		/// </summary>
		public event DrawKeyEventHandler DrawKey;

		/// <summary>
		/// Occurs when the user clicks a key.
		/// </summary>
		public event EventHandler KeyClicked;

		/// <summary>
		/// Occurs when the keyboard becomes hidden.
		/// </summary>
		public event EventHandler Hidden;
		
		/// <summary>
		/// Occurs when the keyboard becomes visible.
		/// </summary>
		public event EventHandler Shown;
		#endregion ...

		#region Internal Static...
		internal static KeyboardForm Instance
		{
			get
			{
				// Creates the form on first use only.
				if(instance == null)
				{
					instance = new KeyboardForm();

					// Clearing the static field on disposal lets a later access create a working
					// form instead of returning a disposed one.
					instance.Disposed += delegate(object sender, EventArgs e)
						{
							instance = null;
						};
				}

				return instance;
			}
		}
		#endregion ...

		#region Public Fields...
		/// <summary>
		/// Gets or sets the control that has focus.
		/// </summary>
		public Control Control
		{
			get
			{
				return this.destinationControl;
			}
			set
			{
				// Scrolls only when the target actually changes.
				if(this.destinationControl != value)
				{
					this.destinationControl = value;
					this.EnsureDestinationControlVisible();
				}
			}
		}

		public InputType InputType
		{
			get
			{
				return this.inputType;
			}
			set
			{
				if(this.inputType != value)
				{
					this.inputType = value;

					// Each input type maps to a view of the same name, so the XML must define
					// views with these names; OnPaint indexes keyboardViews by selectedView.
					switch(this.inputType)
					{
					case InputType.Alpha:
						this.selectedView = "Alpha";
						break;
					case InputType.Numeric:
						this.selectedView = "Numeric";
						break;
					case InputType.Symbol:
						this.selectedView = "Symbol";
						break;
					case InputType.Hexadecimal:
						this.selectedView = "Hexadecimal";
						break;
					}

					this.Invalidate();
				}
			}
		}
		#endregion ...

		#region Event Handlers...
		private void CustomResourceManager_CultureChanged(object sender, EventArgs e)
		{
			this.LoadKeyboardLocale();
		}
		#endregion ...

		#region Public Methods...
		public string GetKeyText(Key key)
		{
			if(key == null)
				throw new ArgumentNullException("key");

			// Alt text wins over shift text. Shift text applies when exactly one of capsLock and
			// shift is on: caps on with shift off gives ShiftText, while both on gives Text. An
			// empty alternate falls through to the next choice.
			if(this.alt && key.AltText != string.Empty)
				return key.AltText;

			if((this.capsLock ^ this.shift) && key.ShiftText != string.Empty)
				return key.ShiftText;

			return key.Text;
		}
		#endregion ...

		#region Private Methods...
		private void LoadKeyboardLocale()
		{
			// Picks the layout from the culture's LCID, falling back to English.
			switch(CustomResourceManager.Instance.Culture.LCID)
			{
			case 0x00000409: // United States English
				this.LoadKeyboardLocale(KeyboardLocale.English_UnitedStates);
				break;
			case 0x0000040C: // French (Standard)
				this.LoadKeyboardLocale(KeyboardLocale.French);
				break;
			case 0x0000080A: // Spanish (Mexico - International Sort)
				this.LoadKeyboardLocale(KeyboardLocale.Spanish_InternationalSort);
				break;
			default: // United States English
				this.LoadKeyboardLocale(KeyboardLocale.English_UnitedStates);
				break;
			}
		}

		private void LoadKeyboardLocale(KeyboardLocale locale)
		{
			// Clearing first makes a reload replace the views rather than add duplicate names,
			// which Add would reject.
			this.keyboardViews.Clear();

			StringReader sr = null;

			switch(locale)
			{
				case KeyboardLocale.English_UnitedStates:
					sr = new StringReader(Resources.Keyboard_English_UnitedStates);
					break;
				default:
					sr = new StringReader(Resources.Keyboard_English_UnitedStates);
					break;
			}

			// Skipping comments and whitespace makes each Read land on an element or end tag,
			// which the name checks below rely on.
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreWhitespace = true;

			using(XmlReader reader = XmlReader.Create(sr, settings))
			{
				reader.MoveToContent();
				if(reader.Name == "Keyboard")
				{
					this.defaultView = reader.GetAttribute("defaultView");

					// A view already chosen survives a reload; the default is used only when none
					// was set.
					if(string.IsNullOrEmpty(this.selectedView))
						this.selectedView = this.defaultView;

					// The loop ends when Read reaches a node not named KeyboardView, such as the
					// Keyboard end tag.
					for(; reader.Read() && reader.Name == "KeyboardView";)
					{
						KeyboardView keyboardView = new KeyboardView(this);
						keyboardView.Name = reader.GetAttribute("name");
						this.keyboardViews.Add(keyboardView.Name, keyboardView);

						// Moves to the view's first child, which is read as either a Keys block or
						// a DeadKeys block.
						reader.Read();
						if(reader.Name == "Keys")
						{
							// Each Read is expected to move straight to the next Key element, so
							// Key elements are read as having no children.
							for(; reader.Read() && reader.Name == "Key";)
							{
								char keyCharacter = (char)0;
								char keyShiftCharacter = (char)0;
								char keyAltCharacter = (char)0;

								string keyText = reader.GetAttribute("defaultText");
								string keyShiftText = reader.GetAttribute("shiftText");
								string keyAltText = reader.GetAttribute("altText");
								string defaultValue = reader.GetAttribute("defaultValue");
								// A value with a 0x prefix is parsed as hex, otherwise as decimal:
								// "0x41" and "65" both give 'A'. A missing value leaves the
								// character 0, which SendKey treats as "no character".
								// Convert.ToChar throws for values outside 0 to 65535.
								if(!string.IsNullOrEmpty(defaultValue))
								{
									int value = 0;

									if(defaultValue.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
										value = Convert.ToInt32(defaultValue, 16);
									else
										value = Convert.ToInt32(defaultValue);

									keyCharacter = Convert.ToChar(value);
								}

								string shiftValue = reader.GetAttribute("shiftValue");
								if(!string.IsNullOrEmpty(shiftValue))
								{
									int value = 0;

									if(shiftValue.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
										value = Convert.ToInt32(shiftValue, 16);
									else
										value = Convert.ToInt32(shiftValue);

									keyShiftCharacter = Convert.ToChar(value);
								}

								string altValue = reader.GetAttribute("altValue");
								if(!string.IsNullOrEmpty(altValue))
								{
									int value = 0;

									if(altValue.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
										value = Convert.ToInt32(altValue, 16);
									else
										value = Convert.ToInt32(altValue);

									keyAltCharacter = Convert.ToChar(value);
								}


								string characterDead = reader.GetAttribute("defaultIsDead");
								// Convert.ToBoolean returns false for a null string, so a missing
								// flag means the key is not dead.
								bool isDead = Convert.ToBoolean(characterDead);

								string altDead = reader.GetAttribute("altIsDead");
								bool altIsDead = Convert.ToBoolean(altDead);

								string shiftDead = reader.GetAttribute("shiftIsDead");
								bool shiftIsDead = Convert.ToBoolean(shiftDead);

								// Missing geometry attributes convert to 0.
								int keyX = Convert.ToInt32(reader.GetAttribute("x"));
								int keyY = Convert.ToInt32(reader.GetAttribute("y"));
								int keyWidth = Convert.ToInt32(reader.GetAttribute("width"));
								int keyHeight = Convert.ToInt32(reader.GetAttribute("height"));

								// Parsed as decimal only; unlike the character values, a 0x prefix
								// is not accepted here.
								byte keyCode = Convert.ToByte(reader.GetAttribute("code"));

								// A non-empty view makes the key a view switch, and "None" makes
								// it the hide key; such keys never send characters.
								string view = reader.GetAttribute("view");

								Key key = new Key(keyText, keyCharacter, new Rectangle(keyX, keyY, keyWidth, keyHeight), keyCode);
								key.ShiftText = keyShiftText;
								key.AltText = keyAltText;
								key.ShiftCharacter = keyShiftCharacter;
								key.AltCharacter = keyAltCharacter;
								key.IsDead = isDead;
								key.ShiftIsDead = shiftIsDead;
								key.AltIsDead = altIsDead;
								key.View = view;

								keyboardView.Keys.Add(key);
							}

							// Steps from the Keys end tag onto the KeyboardView end tag, so the
							// outer loop's Read reaches the next view.
							reader.Read();
						}
						else if(reader.Name == "DeadKeys")
						{
							for(; reader.Read() && reader.Name == "DeadKey";)
							{
								string text = reader.GetAttribute("text");
								// Convert.ToChar throws unless the text is exactly one character.
								char character = Convert.ToChar(text);

								string modifier = reader.GetAttribute("modifier");
								int modifierKey = this.GetModifierKeyFromString(modifier);

								// GetKey searches the currently selected view, so the dead key
								// must already be loaded in the view selectedView names.
								Key deadKey = this.GetKey(character, modifierKey);

								for(; reader.Read() && reader.Name == "ModifiedKey";)
								{
									// The modified keys of a dead key missing from the view are
									// still read past, so the next dead key is read from its start.
									if(deadKey == null)
										continue;

									string first  = reader.GetAttribute("normal");
									string second = reader.GetAttribute("modified");

									char normal   = Convert.ToChar(first);
									char modified = Convert.ToChar(second);

									// The table is chosen by which of the key's three characters
									// matched; Dictionary.Add throws on a repeated normal
									// character.
									if(deadKey.Character == character)
										deadKey.ModifiedKeys.Add(normal, modified);
									else if(deadKey.AltCharacter == character)
										deadKey.AltModifiedKeys.Add(normal, modified);
									else if(deadKey.ShiftCharacter == character)
										deadKey.ShiftModifiedKeys.Add(normal, modified);
								}
							}

							// Reads past the DeadKeys end tag, as with Keys above.
							reader.Read();
						}
					}
				}
			}
		}

		public void Hide()
		{
			// Restores only what Show changed: the height first, then the saved dock style.
			if(this.destinationControl != null && this.heightAdjustment != 0)
			{
				Panel scrollableParent = this.FindScrollableParent();
				if(scrollableParent != null)
				{
					scrollableParent.Height += this.heightAdjustment;
					if(this.dockStyle != DockStyle.None)
					{
						scrollableParent.Dock = this.dockStyle;
						this.dockStyle = DockStyle.None;
					}
				}

				this.heightAdjustment = 0;
			}

			base.Hide();

			if(this.Hidden != null)
				this.Hidden(this, EventArgs.Empty);
		}

		/// <summary>
		/// Declared with new, so this logic runs only when called through a KeyboardForm reference,
		/// not through Form.
		/// </summary>
		public new void Show()
		{
			// Resizing happens only on the transition from hidden to visible, so repeated Show
			// calls do not shrink the parent again.
			if(!this.Visible && this.destinationControl != null)
			{
				Panel scrollableParent = this.FindScrollableParent();

				if(scrollableParent != null)
				{
					Rectangle scrollableParentBounds = scrollableParent.RectangleToScreen(scrollableParent.ClientRectangle);

					if(scrollableParentBounds.Bottom > this.Bounds.Top)
					{
						// If the parent's bottom is at 500 and the keyboard's top at 410, the
						// parent loses 90 pixels. It is undocked first so its layout cannot set
						// the height back.
						this.heightAdjustment = scrollableParentBounds.Bottom - this.Bounds.Top;
						if(scrollableParent.Dock != DockStyle.None)
						{
							this.dockStyle = scrollableParent.Dock;
							scrollableParent.Dock = DockStyle.None;
						}

						scrollableParent.Height -= this.heightAdjustment;
						this.EnsureDestinationControlVisible();
					}
				}
			}

			base.Show();
			// Showing gives the form the focus here; on the device the field keeps it.
			if(this.destinationControl != null)
				this.destinationControl.Focus();

			if(this.Shown != null)
				this.Shown(this, EventArgs.Empty);
		}
		#endregion ...

		#region Protected Methods...
		protected virtual void OnDrawKey(DrawKeyEventArgs e)
		{
			// A DrawKey subscriber fully replaces the built-in drawing.
			if(this.DrawKey != null)
				this.DrawKey(this, e);
			else
				this.DrawKeyInternal(e.Graphics, e.Key);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			
			// Needs the window handle, so it must follow base.OnHandleCreated.
			Win32Window.UpdateWindowStyleExtended(this.Handle, 0, 0x0C000000);
		}

		protected virtual void OnKeyClicked(EventArgs e)
		{
			if(this.KeyClicked != null)
				this.KeyClicked(this, e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.LoadKeyboardLocale();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Hit testing uses the exact key bounds. A second press on a pressed or toggled key
			// returns it to Normal.
			this.selectedKey = this.GetKeyAtPoint(new Point(e.X, e.Y));
			if(this.selectedKey != null)
			{
				switch(this.selectedKey.State)
				{
				case KeyState.Normal:
					if(this.IsModifierKey(this.selectedKey))
						this.SetKeyState(this.selectedKey, KeyState.Toggled);
					else
						this.SetKeyState(this.selectedKey, KeyState.Pressed);
					break;
				case KeyState.Pressed:
				case KeyState.Toggled:
					this.selectedKey.State = KeyState.Normal;
					break;
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Determines whether the mouse left a pressed key.
		/// Fires the mouse up event if the user dragged the mouse out of
		/// a pressed key without actually releasing the button.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Only Pressed keys cancel on drag; a synthetic mouse up outside the inflated bounds
			// ends the press without sending anything.
			if(this.selectedKey != null && this.selectedKey.State == KeyState.Pressed)
			{
				if(!GetKeyHitBounds(this.selectedKey).Contains(e.X, e.Y))
					this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 0, e.X, e.Y, 0));
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(this.selectedKey != null)
			{
				// The action fires only if the release is within 10 pixels of the key, per
				// GetKeyHitBounds.
				if(GetKeyHitBounds(this.selectedKey).Contains(e.X, e.Y))
				{
					if(!string.IsNullOrEmpty(this.selectedKey.View))
					{
						if(this.selectedKey.View != "None")
						{
							// Switching views drops latched modifiers so they do not carry over to
							// the new layout.
							this.selectedView = this.selectedKey.View;
							this.CancelMods();
							this.Invalidate();
							this.OnKeyClicked(EventArgs.Empty);
						}
					}
					else
					{
						if(this.IsModifierKey(this.selectedKey))
							this.SetMods();
						else
							this.SendKey(this.selectedKey);

						this.OnKeyClicked(EventArgs.Empty);
					}
				}

				// Pressed keys spring back; toggled modifiers stay lit until SetMods or CancelMods
				// clears them.
				switch(this.selectedKey.State)
				{
				case KeyState.Pressed:
					this.selectedKey.State = KeyState.Normal;
					break;
				case KeyState.Normal:
					break;
				case KeyState.Toggled:
					break;
				}

				// The hide key hides the form on release even when the release falls outside its
				// bounds.
				if(this.selectedKey.View == "None")
					this.Hide();

				this.selectedKey = null;
			}

			base.OnMouseUp(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			bool drawSelectedKey = false;

			// Each paint draws into a new bitmap the size of the form, then copies only the clip
			// rectangle, which avoids flicker.
			using(Bitmap offScreenBitmap = new Bitmap(this.Width, this.Height))
			{
				using(Graphics offScreenGraphics = Graphics.FromImage(offScreenBitmap))
				{
					offScreenGraphics.Clear(this.BackColor);

					foreach(Key key in this.keyboardViews[this.selectedView].Keys)
					{
						if(e.ClipRectangle.IntersectsWith(key.Bounds))
						{
							// The selected key is drawn last so it sits on top of neighbouring
							// keys.
							if(key == this.selectedKey)
							{
								drawSelectedKey = true;
							}
							else
							{
								this.OnDrawKey(new DrawKeyEventArgs(offScreenGraphics, key));
							}
						}
					}

					if(drawSelectedKey)
						this.OnDrawKey(new DrawKeyEventArgs(offScreenGraphics, this.selectedKey));

					e.Graphics.DrawImage(offScreenBitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
				}
			}

			base.OnPaint(e);
		}

		/// <summary>
		/// Left empty because OnPaint clears its off-screen buffer with BackColor.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Do not paint the background of the control
		}

		protected override void OnResize(EventArgs e)
		{
			// From the full-screen size set in InitializeComponent, the height drops to 230 and
			// the width becomes 800, then PositionForm anchors the form to the bottom of the
			// screen.
			if(this.Height > MaximumHeight) this.Height = MaximumHeight;
			this.Width = MaximumWidth;

			this.PositionForm();

			base.OnResize(e);
		}

		protected override void Dispose(bool disposing)
		{
			// The images exist only off Win32NT, matching the constructor.
			if(disposing && Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				this.alphaImageBackspace.Dispose();
				this.alphaImageEnter.Dispose();
				this.alphaImageHide.Dispose();
			}

			if(disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}
		#endregion ...

		#region Private Methods...
		/// <summary>
		/// Releases each latched modifier in turn. Each flag is cleared before GetModFlags is
		/// called, so its own release message no longer carries it. Caps lock is not affected. This
		/// runs after every sent character and on view switches.
		/// </summary>
		private void CancelMods()
		{
			int[] chars = new int[0];
			NativeMethods.KeyStateFlags[] states = new NativeMethods.KeyStateFlags[] { NativeMethods.KeyStateFlags.KeyShiftDeadFlag };

			if(this.shift)
			{
				this.shift = false;
				states[0] = NativeMethods.KeyStateFlags.KeyShiftDeadFlag | this.GetModFlags();
				this.SendKey((int)Keys.ShiftKey, states, chars);
				this.SetKeyState((int)Keys.ShiftKey, KeyState.Normal);
				this.Invalidate();
			}

			if(control)
			{
				this.control = false;
				states[0] = NativeMethods.KeyStateFlags.KeyShiftDeadFlag | this.GetModFlags();
				this.SendKey((int)Keys.ControlKey, states, chars);
				this.SetKeyState((int)Keys.ControlKey, KeyState.Normal);
				this.Invalidate();
			}

			if(alt)
			{
				this.alt = false;
				states[0] = NativeMethods.KeyStateFlags.KeyShiftDeadFlag | this.GetModFlags();
				this.SendKey((int)Keys.Menu, states, chars);
				this.SetKeyState((int)Keys.Menu, KeyState.Normal);
				this.Invalidate();
			}
		}

		private void DrawKeyInternal(Graphics graphics, Key key)
		{
			// Modifiers, view keys, backspace (0x08) and tab (0x09) are dark grey, and enter (13)
			// is green. Other normal keys stay white; pressed or toggled keys are light blue.
			SolidBrush drawingBrush = new SolidBrush(Color.White);
			switch((int)key.State)
			{
			case (int)KeyState.Normal:
				if(this.IsModifierKey(key) || !string.IsNullOrEmpty(key.View) || key.Character == 0x08 || key.Character == 0x09)
					drawingBrush.Color = Color.DarkGray;
				else if(key.Character == 13)
					drawingBrush.Color = Color.FromArgb(0, 216, 25);
				break;
			case (int)KeyState.Pressed:
			case (int)KeyState.Toggled:
				drawingBrush.Color = ProlinkColors.LightBlue;
				break;
			}

			graphics.FillRectangle(drawingBrush, key.Bounds);

			AlphaImage alphaImage = null;
			switch(key.KeyCode)
			{
			case (byte)Keys.Back:
				alphaImage = this.alphaImageBackspace;
				break;
			case (byte)Keys.Return:
				alphaImage = this.alphaImageEnter;
				break;
			default:
				if(key.View == "None")
					alphaImage = this.alphaImageHide;
				break;
			}

			if(alphaImage != null)
			{
				// Centres the icon: a 60-pixel-wide key with a 24-pixel icon gives an 18-pixel
				// offset.
				Rectangle alphaBounds = new Rectangle(
					key.Bounds.X + ((key.Bounds.Width - alphaImage.Width) / 2), 
					key.Bounds.Y + ((key.Bounds.Height - alphaImage.Height) / 2),
					alphaImage.Width, 
					alphaImage.Height);
				alphaImage.Draw(graphics, alphaBounds);
			}

			// The label reflects the current modifiers through GetKeyText and is drawn over any
			// icon.
			string text = this.GetKeyText(key);
			if(!string.IsNullOrEmpty(text))
			{
				SizeF textBounds = graphics.MeasureString(text, this.Font);
				drawingBrush.Color = this.ForeColor;
				graphics.DrawString(text, this.Font, drawingBrush, 
					key.Bounds.X + ((key.Bounds.Width - textBounds.Width) / 2),
					key.Bounds.Y + ((key.Bounds.Height - textBounds.Height) / 2));
			}
		}

		private void EnsureDestinationControlVisible()
		{
			// Callers may set Control to null, in which case nothing scrolls.
			if(this.destinationControl == null)
				return;

			Panel scrollableParent = this.FindScrollableParent();
			if(scrollableParent != null)
			{
				Rectangle controlBounds = this.destinationControl.RectangleToScreen(this.destinationControl.ClientRectangle);
				Rectangle parentBounds = scrollableParent.RectangleToScreen(scrollableParent.ClientRectangle);

				// Only scrolls down. If the control's bottom is at 520 and the parent's at 480,
				// the delta grows by 40 plus a 10-pixel margin, to 50 from zero.
				if(controlBounds.Bottom > parentBounds.Bottom)
				{
					this.scrollDelta += (controlBounds.Bottom - parentBounds.Bottom);
					this.scrollDelta += 10;
					scrollableParent.AutoScrollPosition = new Point(0, this.scrollDelta);
				}
			}
		}

		private Panel FindScrollableParent()
		{
			// Walks up through Panel ancestors only, stopping at the first non-Panel parent; the
			// caller must ensure destinationControl is not null.
			for(Panel scrollableParent = this.destinationControl.Parent as Panel; 
				scrollableParent != null; 
				scrollableParent = scrollableParent.Parent as Panel)
			{
				if(scrollableParent.AutoScroll)
					return scrollableParent;
			}

			return null;
		}

		/// <summary>
		/// The modifier chooses which character is compared; the first match in list order wins,
		/// and null is returned if no key matches.
		/// </summary>
		private Key GetKey(char character, int modifier)
		{
			foreach(Key key in this.keyboardViews[this.selectedView].Keys)
			{
				switch(modifier)
				{
				case (int)Keys.Menu:
					if(character == key.AltCharacter)
						return key;
					break;
				case (int)Keys.ShiftKey:
					if(character == key.ShiftCharacter)
						return key;
					break;
				default:
					if(character == key.Character)
						return key;
					break;
				}
			}

			return null;
		}

		private Key GetKeyAtPoint(Point pt)
		{
			foreach(Key key in this.keyboardViews[this.selectedView].Keys)
			{
				if(key.Bounds.Contains(pt))
					return key;
			}

			return null;
		}

		/// <summary>
		/// Slightly inflates the key bounds so the hit area will be a little bigger.
		/// </summary>
		private static Rectangle GetKeyHitBounds(Key key)
		{
			// Inflate grows each side by 10, so a 40x40 key at (0,0) becomes (-10,-10,60,60).
			Rectangle bounds = key.Bounds;
			bounds.Inflate(10, 10);
			return bounds;
		}

		private NativeMethods.KeyStateFlags GetModFlags()
		{
			// Caps lock and shift map to the same shift flag.
			NativeMethods.KeyStateFlags flags = (NativeMethods.KeyStateFlags)0;

			if(this.alt) flags |= NativeMethods.KeyStateFlags.KeyShiftRightAltFlag;
			if(this.capsLock) flags |= NativeMethods.KeyStateFlags.KeyShiftAnyShiftFlag;
			if(this.control) flags |= NativeMethods.KeyStateFlags.KeyShiftAnyCtrlFlag;
			if(this.shift) flags |= NativeMethods.KeyStateFlags.KeyShiftAnyShiftFlag;

			return flags;
		}

		private int GetModifierKeyFromString(string modifier)
		{
			// Any other text, including null, gives 0, meaning the key's plain character.
			if(string.Compare(modifier, "Alt", StringComparison.CurrentCultureIgnoreCase) == 0)
				return (int)Keys.Menu;
			if(string.Compare(modifier, "Shift", StringComparison.CurrentCultureIgnoreCase) == 0)
				return (int)Keys.ShiftKey;
			
			return 0;
		}

		private bool IsModifierKey(Key key)
		{
			if(key == null)
				throw new ArgumentNullException("key");
			
			// These four key codes latch through SetMods instead of being sent through SendKey.
			if(key.KeyCode == (byte)Keys.CapsLock || key.KeyCode == (byte)Keys.ControlKey || key.KeyCode == (byte)Keys.Menu || key.KeyCode == (byte)Keys.ShiftKey)
				return true;

			return false;
		}

		private void PositionForm()
		{
			// Places the form flush with the bottom-left corner of the primary screen.
			int y = Screen.PrimaryScreen.Bounds.Bottom - this.Height;
			this.Location = new Point(0, y);
		}

		private void SendKey(int code, NativeMethods.KeyStateFlags[] states, int[] chars)
		{
			// Posts one message, passing the first state as the key's flags and the character
			// count with the arrays.
			NativeMethods.PostKeybdMessage(new IntPtr(-1), code, states[0], chars.Length, states, chars);
		}

		private void SendKey(Key key)
		{
			int[] chars = new int[0];
			NativeMethods.KeyStateFlags[] downStates = new NativeMethods.KeyStateFlags[] { NativeMethods.KeyStateFlags.KeyStateDownFlag };
			NativeMethods.KeyStateFlags[] upStates = new NativeMethods.KeyStateFlags[] { NativeMethods.KeyStateFlags.KeyShiftDeadFlag };

			// Alt alone uses AltCharacter, and exactly one of caps and shift uses ShiftCharacter;
			// otherwise the plain character is used. With control held, or no character defined,
			// only the key code is sent, flagged as carrying no character.
			if(this.alt && !this.control && !this.shift && key.AltCharacter != 0)
				chars = new int[] { key.AltCharacter };
			else if(!this.alt && !this.control && (this.capsLock ^ this.shift) && key.ShiftCharacter != 0)
				chars = new int[] { key.ShiftCharacter };
			else if(!this.alt && !this.control && key.Character != 0)
				chars = new int[] { key.Character };
			else
			{
				downStates[0] |= NativeMethods.KeyStateFlags.KeyShiftNoCharacterFlag;
				upStates[0] |= NativeMethods.KeyStateFlags.KeyShiftNoCharacterFlag;
			}

			downStates[0] |= this.GetModFlags();
			upStates[0] |= this.GetModFlags();

			// When a dead key is pending, the table is chosen by which of its characters was dead,
			// and the composed character replaces the typed one. With no composed form, the dead
			// character and the typed character are both sent. Either way the pending state is
			// cleared.
			if(this.deadKey != null && chars.Length > 0)
			{
				char nextChar = (char)chars[0];
				if(this.deadKey.Character == this.deadChar && this.deadKey.ModifiedKeys.ContainsKey(nextChar))
					chars[0] = this.deadKey.ModifiedKeys[nextChar];
				else if(this.deadKey.AltCharacter == this.deadChar && this.deadKey.AltModifiedKeys.ContainsKey(nextChar))
					chars[0] = this.deadKey.AltModifiedKeys[nextChar];
				else if(this.deadKey.ShiftCharacter == this.deadChar && this.deadKey.ShiftModifiedKeys.ContainsKey(nextChar))
					chars[0] = this.deadKey.ShiftModifiedKeys[nextChar];
				else
				{
					chars = new int[] { this.deadChar, chars[0] };
					downStates = new NativeMethods.KeyStateFlags[] { downStates[0], downStates[0] };
					upStates = new NativeMethods.KeyStateFlags[] { upStates[0], upStates[0] };
				}
				this.deadKey = null;
			}
			else
			{
				bool gotDeadChar = false;

				// Otherwise, a key that is dead under the current modifiers records its character
				// and sends the dead flag instead of producing text.
				if(this.alt && !this.capsLock && !this.shift && key.AltIsDead)
				{
					gotDeadChar = true;
					this.deadChar = key.AltCharacter;
				}
				else if(!this.alt && this.capsLock && !this.shift && key.ShiftIsDead)
				{
					gotDeadChar = true;
					this.deadChar = key.ShiftCharacter;
				}
				else if(!this.alt && !this.capsLock && this.shift && key.ShiftIsDead)
				{
					gotDeadChar = true;
					this.deadChar = key.ShiftCharacter;
				}
				else if(!this.alt && !this.capsLock && !this.shift && key.IsDead)
				{
					gotDeadChar = true;
					this.deadChar = key.Character;
				}

				if(gotDeadChar)
				{
					this.deadKey = key;
					downStates[0] |= NativeMethods.KeyStateFlags.KeyShiftDeadFlag;
					upStates[0] |= NativeMethods.KeyStateFlags.KeyShiftDeadFlag;
				}
				else
					upStates[0] |= NativeMethods.KeyStateFlags.KeyShiftNoCharacterFlag;
			}

			// A down and an up message are posted for every tap, then latched modifiers are
			// released.
			NativeMethods.PostKeybdMessage(new IntPtr(-1), key.KeyCode, downStates[0], chars.Length, downStates, chars);
			NativeMethods.PostKeybdMessage(new IntPtr(-1), key.KeyCode, upStates[0], chars.Length, upStates, chars);

			this.CancelMods();
		}

		/// <summary>
		/// Updates matching keys in every view, so a modifier's highlight stays consistent after a
		/// view switch.
		/// </summary>
		private void SetKeyState(int code, KeyState state)
		{
			foreach(KeyValuePair<string, KeyboardView> keyboardView in this.keyboardViews)
			{
				foreach(Key key in keyboardView.Value.Keys)
				{
					if(key.KeyCode == code)
						key.State = state;
				}
			}
		}

		/// <summary>
		/// Sets the given key's state when any view holds a key with the same code and text.
		/// </summary>
		private void SetKeyState(Key key, KeyState state)
		{
			foreach(KeyValuePair<string, KeyboardView> keyboardView in this.keyboardViews)
			{
				foreach(Key searchKey in keyboardView.Value.Keys)
				{
					if(key.KeyCode == searchKey.KeyCode && key.Text == searchKey.Text)
						key.State = state;
				}
			}
		}

		private void SetMods()
		{
			if(this.selectedKey == null)
				return;

			int[] chars = new int[0];
			NativeMethods.KeyStateFlags[] downStates = new NativeMethods.KeyStateFlags[] { NativeMethods.KeyStateFlags.KeyStateDownFlag };
			NativeMethods.KeyStateFlags[] upStates = new NativeMethods.KeyStateFlags[] { NativeMethods.KeyStateFlags.KeyShiftDeadFlag };

			// Each modifier flag is toggled before GetModFlags runs, so the message carries the
			// new state. Caps lock sends both down and up on every tap; control, alt and shift
			// send down when latched and up when released.
			switch(this.selectedKey.KeyCode)
			{
			case (int)Keys.Capital:	// Caps-lock...

				this.capsLock = !this.capsLock;

				downStates[0] |= this.GetModFlags();
				upStates[0] |= this.GetModFlags();

				this.SendKey((int)Keys.Capital, downStates, chars);
				this.SendKey((int)Keys.Capital, upStates, chars);

				if(this.capsLock)
					this.SetKeyState((int)Keys.Capital, KeyState.Toggled);
				else
					this.SetKeyState((int)Keys.Capital, KeyState.Normal);

				this.Invalidate();

				break;
			case (int)Keys.ControlKey:	// Ctrl-key...

				this.control = !this.control;

				downStates[0] |= this.GetModFlags();
				upStates[0] |= this.GetModFlags();

				if(this.control)
				{
					this.SendKey((int)Keys.ControlKey, downStates, chars);
					this.SetKeyState((int)Keys.ControlKey, KeyState.Toggled);
				}
				else
				{
					this.SendKey((int)Keys.ControlKey, upStates, chars);
					this.SetKeyState((int)Keys.ControlKey, KeyState.Normal);
				}

				this.Invalidate();

				break;
			case (int)Keys.Menu:	// Alt-key...

				this.alt = !this.alt;

				downStates[0] |= this.GetModFlags();
				upStates[0] |= this.GetModFlags();

				if(this.alt)
				{
					this.SendKey((int)Keys.Menu, downStates, chars);
					this.SetKeyState((int)Keys.Menu, KeyState.Toggled);
				}
				else
				{
					this.SendKey((int)Keys.Menu, upStates, chars);
					this.SetKeyState((int)Keys.Menu, KeyState.Normal);
				}

				this.Invalidate();

				break;
			case (int)Keys.ShiftKey:	// Shift-key...

				this.shift = !this.shift;

				downStates[0] |= this.GetModFlags();
				upStates[0] |= this.GetModFlags();

				if(this.shift)
				{
					this.SendKey((int)Keys.ShiftKey, downStates, chars);
					this.SetKeyState((int)Keys.ShiftKey, KeyState.Toggled);
				}
				else
				{
					this.SendKey((int)Keys.ShiftKey, upStates, chars);
					this.SetKeyState((int)Keys.ShiftKey, KeyState.Normal);
				}

				this.Invalidate();

				break;
			}
		}

		/// <summary>
		/// Builds a borderless, top-most form with no control box, positioned manually.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(KeyboardForm));
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = Color.DimGray;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			// A device form opens full screen; OnResize then keeps the keyboard's height and places it.
			this.Size = Screen.PrimaryScreen.Bounds.Size;
			this.Name = "KeyboardForm";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion ...

		#region Public Types...
		/// <summary>
		/// Holds a view's keys. Every addition sets the key's Keyboard back-reference and repaints
		/// the owner, and Remove clears that reference.
		/// </summary>
		public class KeyCollection : CollectionBase
		{
			private readonly KeyboardForm owner;

			public KeyCollection(KeyboardForm owner)
			{
				this.owner = owner;
			}

			#region Public Fields...
			public virtual Key this[int index]
			{
				get
				{
					return (Key)this.InnerList[index];
				}
				set
				{
					this.InnerList[index] = value;
					value.Keyboard = this.owner;
					this.owner.Invalidate();
				}
			}
			#endregion ...

			#region Public Methods...
			public void Add(Key value)
			{
				this.InnerList.Add(value);
				value.Keyboard = this.owner;
				this.owner.Invalidate();
			}

			/// <summary>
			/// Clears the collection.
			/// </summary>
			public new void Clear()
			{
				// Removing from the end keeps the remaining indices valid during the loop.
				for(int i = this.InnerList.Count - 1; i >= 0; i--)
					this.RemoveAt(i);
			}

			public bool Contains(Key value)
			{
				return this.InnerList.Contains(value);
			}

			public int IndexOf(Key value)
			{
				return this.InnerList.IndexOf(value);
			}

			public void Insert(int index, Key value)
			{
				this.InnerList.Insert(index, value);
				value.Keyboard = this.owner;
				this.owner.Invalidate();
			}

			public void Remove(Key value)
			{
				this.InnerList.Remove(value);
				value.Keyboard = null;
				this.owner.Invalidate();
			}

			public new void RemoveAt(int index)
			{
				Key value = (Key)this.InnerList[index];
				this.Remove(value);
			}

			protected override void OnInsert(int index, object value)
			{
				Key key = (Key)value;
				key.Keyboard = this.owner;
				this.owner.Invalidate();
				base.OnInsert(index, value);
			}
			#endregion ...
		}

		/// <summary>
		/// A named set of keys parsed from one KeyboardView element; its collection points each key
		/// back at the same form.
		/// </summary>
		private class KeyboardView
		{
			#region Private Fields...
			private readonly KeyboardForm owner;
			private readonly KeyCollection keys;
			private string name;
			#endregion ...

			public KeyboardView(KeyboardForm owner)
			{
				this.owner = owner;
				this.keys = new KeyCollection(this.owner);
			}

			#region Public Fields...
			public KeyCollection Keys
			{
				get
				{
					return this.keys;
				}
			}

			public string Name
			{
				get
				{
					return this.name;
				}
				set
				{
					this.name = value;
				}
			}

			public KeyboardForm Owner
			{
				get
				{
					return this.owner;
				}
			}
			#endregion ...
		}
		#endregion ...
	}
}
