/*
 * Names the library's icons, each tagged with an EmbeddedResource attribute that gives its PNG
 * file name. The set covers ok and cancel, cursor and freehand tools, object display and
 * selection, sort states, table handling, a chart, saving an image and a z-stack. The member name
 * and the file name are separate, so each attribute must match the actual embedded file.
 */
namespace SharpAccessory.Resources
{
    public enum SharpAccessoryIcon
    {
        [EmbeddedResource("cancel.png")]
        Cancel,
        [EmbeddedResource("chart_xy.png")]
        Chart_XY,
        [EmbeddedResource("cursor.png")]
        Cursor,
        [EmbeddedResource("freehand.png")]
        Freehand,
        [EmbeddedResource("image_save.png")]
        Image_Save,
        [EmbeddedResource("objects.png")]
        Objects,
        [EmbeddedResource("objects_filled.png")]
        Objects_Filled,
        [EmbeddedResource("objects_select.png")]
        Objects_Select,
        [EmbeddedResource("ok.png")]
        Ok,
        [EmbeddedResource("select_freehand.png")]
        Select_Freehand,
        [EmbeddedResource("sort_ascending.png")]
        Sort_Ascending,
        [EmbeddedResource("sort_descending.png")]
        Sort_Descending,
        /// <summary>
        /// Third sort state, next to ascending and descending, for when no sort order is applied.
        /// </summary>
        [EmbeddedResource("sort_no.png")]
        Sort_No,
        [EmbeddedResource("table.png")]
        Table,
        [EmbeddedResource("table_close.png")]
        Table_Close,
        [EmbeddedResource("table_new.png")]
        Table_New,
        [EmbeddedResource("table_open.png")]
        Table_Open,
        [EmbeddedResource("table_save.png")]
        Table_Save,
        [EmbeddedResource("zStack.png")]
        ZStack
    }
}
