/*
 * Keeps the page's draggable areas as one Region, rebuilt from scratch whenever the page reports a
 * change.
 */
using System.Collections.Generic;
using System.Drawing;
using CefSharp;

namespace CefGtaLauncher
{
    public class DragDropHandler : IDragHandler
    {
        public Region draggableRegion = null;

        public bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask)
        {
            return false;
        }

        public void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions)
        {
            Region eski = draggableRegion;
            // An empty list gives null; otherwise the rectangles apply in list order, so a later
            // non-draggable one cuts a hole in earlier draggable ones.
            draggableRegion = regions.Count > 0 ? new Region(Rectangle.Empty) : null;
            foreach (DraggableRegion region in regions)
            {
                Rectangle rect = new Rectangle(region.X, region.Y, region.Width, region.Height);
                if (region.Draggable)
                {
                    draggableRegion.Union(rect);
                }
                else
                {
                    draggableRegion.Exclude(rect);
                }
            }
            // The old region's GDI handle is freed only after the new region is in place.
            eski?.Dispose();
        }
    }
}
