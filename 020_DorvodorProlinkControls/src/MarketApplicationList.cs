/*
 * Shows market application entries as 70-pixel touch-list rows, each with a framed logo, a title
 * with optional subtext, optional action text and a right-pointing arrow. The list keeps its own
 * column and item collections and hands them to the base list through BaseColumns and BaseItems.
 * For bound data, BuildItemForRow turns each row into text and adds an item. OnDrawItem sends
 * Normal-mode painting to DrawItemInternal, which narrows one working rectangle from both sides as
 * it places each element, so the order of its steps fixes the layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using Dorvodor.IQ.TouchControls;
using ListBox = Dorvodor.IQ.TouchControls.TouchList;
using Dorvodor.CE.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
  public class MarketApplicationList : ListBox
  {
    /// <summary>
    /// LogoPadding is the gap before the logo and again between logo and text; Padding insets the
    /// row on every side and is later taken again as a right margin.
    /// </summary>
    const int LogoPadding = 12;
    const int OemLogoWidth = 48;
    const int OemLogoHeight = 48;
    const int Padding = 10;
        
    TouchListColumnHeaderCollection columns;

    MarketApplicationListItemCollection items;

    /// <summary>
    /// Both collections are created with this list as their owner before any item can be added.
    /// </summary>
    public MarketApplicationList()
    {
      columns = new TouchListColumnHeaderCollection( this );
      items = new MarketApplicationListItemCollection( this );
      Font = new Font( "Arial", 16, FontStyle.Regular );
      HideSelection = false;
      // With Padding 10 the content height is 70 - 20 = 50, so the 48-pixel logo sits 1 pixel
      // below the top of that area, since (50 - 48) / 2 = 1.
      ItemHeight = 70;
    }

    public override IList<TouchListColumnHeader> BaseColumns 
    {
      get { return columns; }
    }

    public override IList<TouchListItem> BaseItems 
    {
      get { return items; }
    }

    public MarketApplicationListItemCollection Items 
    {
      get { return items; }
    }

    public MarketApplicationListItem SelectedItem
    {
      get
      {
        // Returns null when nothing is selected (SelectedIndex -1) or the index lies past the end
        // of the collection.
        if ( SelectedIndex >= 0 && SelectedIndex < items.Count )
        {
          return items[SelectedIndex];
        }
        else
        {
          return null;
        }
      }
      
      // Items are matched by reference; a value not in the collection leaves SelectedIndex
      // unchanged.
      set
      {
        // Find item in items collection
        foreach ( var item in items )
        {
          if ( item == value )
          {
            SelectedIndex = items.IndexOf( item );
            break;
          }
        }
      }
    }

    protected override TouchListItem BuildItemForRow( object row )
    {
      string text = string.Empty;
      
      // Without a DisplayMember the row's own ToString text is used; with one, its property
      // descriptor is looked up in properties and the value converted to a string.
      if ( DisplayMember != null && DisplayMember != string.Empty )
      {
        var pd = properties[DisplayMember];
        text = Convert.ToString( pd.GetValue( row ) );
      }
      else
      {
        text = row.ToString();
      }
      
      // The new item is both added to the collection and returned to the base list.
      return items.Add( text );
    }
    
    protected override void OnDrawItem( DrawItemEventArgs e )
    {
      if ( DrawMode == DrawMode.Normal )
      {
        DrawItemInternal( e );
      }
      else
      {
        base.OnDrawItem( e );
      }
    }

    internal void DrawItemInternal( DrawItemEventArgs e )
    {
      var rc = e.Bounds;
      
      // Content keeps clear of a visible scrollbar, while the bottom border below still spans the
      // full bounds.
      if ( vScroll.Visible )
      {
        rc.Width -= vScroll.Width;
      }
      
      // Focus takes precedence over selection when picking the text color further down.
      var active = ( e.State & DrawItemState.Focus ) == DrawItemState.Focus;
      var selected = ( e.State & DrawItemState.Selected ) == DrawItemState.Selected;
      
      // Paint background
      if ( selected )
      {
        e.DrawBackground( ProlinkColors.Highlight );
      }
      else
      {
        // A transparent back color paints nothing, leaving what is already underneath.
        if ( e.BackColor != Color.Transparent )
        {
          e.DrawBackground( e.BackColor );
        }
      }

      // Draw border
      using ( var p = new Pen( MarketColors.Border ) )
      {
        e.Graphics.DrawLine( p, 
          e.Bounds.X, e.Bounds.Bottom - 1, e.Bounds.Right - 1, e.Bounds.Bottom - 1 );
      }
      
      // OK, draw item content
      var appInfo = items[e.Index];
      var textColor = MarketColors.Text;

      if ( active )
      {
        textColor = SystemColors.GrayText;
      }
      else if ( selected )
      {
        textColor = SystemColors.HighlightText;
      }
      
      // Size of the rectangle where our text lives
      rc.Inflate( -Padding, -Padding );      
      // For bounds 0,0,300,70: the inset gives X 10, Y 10, W 280, H 50, and this makes X 22, W
      // 268, so the logo lands at 22,11 and is 48 by 48.
      rc.X += LogoPadding; rc.Width -= LogoPadding;
      
      // Logo bounds
      var logoBounds = new Rectangle( rc.X, rc.Y + ( rc.Height - OemLogoHeight ) / 2, OemLogoWidth, OemLogoHeight );
      
      // Draw logo
      if ( appInfo.Logo != null )
      {
        var srcRect = new Rectangle( 0, 0, appInfo.Logo.Width, appInfo.Logo.Width );
        e.Graphics.DrawImage( appInfo.Logo, logoBounds, srcRect, GraphicsUnit.Pixel );
      }
      
      var borderRect = logoBounds;
      // The frame sits one pixel outside the logo box and is drawn even when the item has no logo.
      borderRect.Inflate( 1, 1 );
      
      using ( var p = new Pen( MarketColors.Text ) )
        e.Graphics.DrawRectangle( p, borderRect.X, borderRect.Y, borderRect.Width - 1,
          borderRect.Height - 1 );
      
      // New bounds for description text ( substract logo width and its padding )
      rc.X += OemLogoWidth + LogoPadding; rc.Width -= OemLogoWidth + LogoPadding;
      
      // Submenu arrow
      // Reduce width of our text rectangle to leave some space for arrow if needed
      rc.Width -= 20;
      
      // Now, draw a shitty arrow... :-)
      using ( var p = new Pen( textColor, 2 ) )
      {
        // Continuing the example, rc is now X 82, W 188 with Right 270, so the chevron spans x 270
        // to 278 inside the 20-pixel gap and reaches 8 pixels above and below the vertical middle.
        var y = rc.Y + ( rc.Height / 2 );
        var points = new Point[3];

        points[0] = new Point( rc.Right, y - 8 );
        points[1] = new Point( rc.Right + 8, y );
        points[2] = new Point( rc.Right, y + 8 );

        e.Graphics.DrawLines( p, points );
      }
      
      // Remove right margin
      rc.Width -= Padding;
      
      // Draw action text if specified
      if ( ! string.IsNullOrEmpty( appInfo.ActionText ) )
      {
        // Measure action text dimensions
        var actionTextSize = TextRenderer.MeasureText( e.Graphics, appInfo.ActionText, appInfo.SubFont );
        
        // Draw it 
        TextRenderer.DrawText( e.Graphics, appInfo.ActionText, appInfo.ActionFont, rc, 
          textColor, TextFormatFlags.Bottom | TextFormatFlags.Right );
        
        // Update bounding rectangle for our text
        rc.Width -= actionTextSize.Width;
      }
      
      // Draw item texts
      var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis;
      // Without subtext the title gets the whole remaining rectangle and is centered vertically by
      // the flags; action text, if any, has already taken its measured width off the right.
      var descriptionTextRect = rc;
      // Holds the bounds of the subtext line and stays empty when there is no subtext.
      var actionTextRect = Rectangle.Empty;
      
      if ( ! string.IsNullOrEmpty( appInfo.SubText ) )
      {
        // Measure text sizes
        var textSize = TextRenderer.MeasureText( e.Graphics, appInfo.Text, appInfo.Font );
        var subTextSize = TextRenderer.MeasureText( e.Graphics, appInfo.SubText, appInfo.SubFont );
        
        // Define texts bounds
        var textTop = descriptionTextRect.Y + ( rc.Height - ( textSize.Height + subTextSize.Height ) ) / 2;
        // For a content height of 50, a 19-pixel title and a 16-pixel subtext, textTop is Y + (50
        // - 35) / 2 = Y + 7, centering the two lines as a block.
        descriptionTextRect = new Rectangle( rc.X, textTop, rc.Width, textSize.Height );
        actionTextRect = new Rectangle( rc.X, descriptionTextRect.Bottom, rc.Width, subTextSize.Height );
      }
      
      // Draw texts
      TextRenderer.DrawText( e.Graphics, appInfo.Text, appInfo.Font, descriptionTextRect, textColor, flags );
      
      // The subtext goes directly under the title, in the rectangle computed above.
      if ( ! string.IsNullOrEmpty( appInfo.SubText ) )
      {
        // Draw subtext
        TextRenderer.DrawText( e.Graphics, appInfo.SubText, appInfo.SubFont, actionTextRect, textColor, flags );
      }
    }
  }
}
