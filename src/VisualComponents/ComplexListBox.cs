namespace SharpAccessory.VisualComponents
{
    using SharpAccessory.Collections;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    ///     Implements a complex list box.
    /// </summary>
    /// 
    /// <typeparam name="T">
    ///     The type of the underlying model.
    /// </typeparam>
    public abstract class ComplexListBox<T> : BoxedControl<PanelEx>
    {
        //
        // Fields
        //

        private ComplexListBox<T>.ItemEventHandler itemRemoved;
        private ComplexListBox<T>.ItemEventHandler itemAdded;
        /// <summary>
        /// Holds one editor per model item, at the same index as its item in the items list; every
        /// add, insert and remove keeps the two lists aligned.
        /// </summary>
        private ItemEditorCollection           controls;
        private ItemCollection<T>              items;
        /// <summary>
        /// Set while PerformLayout runs, so that size changes made by the layout itself do not
        /// start another layout pass.
        /// </summary>
        private bool                           ignoreSizeChanged;








        //
        // Properties
        //

        /// <summary>
        ///     Gets or sets a value indicating whether the
        ///     list box resizes to fit its content.
        /// </summary>
        /// 
        public virtual bool AutoSize
        {
            get
            {
                return InnerControl.AutoSize;
            }

            set
            {
                SetAutoSize(value);
            }
        }

        /// <summary>
        ///     Gets or sets the border style of the list box.
        /// </summary>
        /// 
        public virtual BorderStyle BorderStyle
        {
            get
            {
                return InnerControl.BorderStyle;
            }

            set
            {
                InnerControl.BorderStyle = value;
            }
        }

        /// <summary>
        ///     Gets the controls collection that represents all
        ///     of the controls that this component contains.
        /// </summary>
        protected ItemEditorCollection Controls
        {
            get
            {
                return controls;
            }
        }

        /// <summary>
        ///     Gets the collection of items this list box contains.
        /// </summary>
        protected ItemCollection<T> Items
        {
            get
            {
                return items;
            }
        }


        //
        // Events
        //

        /// <summary>
        ///     Occurs when an item is added.
        /// </summary>
        public event ItemEventHandler ItemAdded
        {
            add
            {
                itemAdded += value;
            }

            remove
            {
                itemAdded -= value;
            }
        }

        /// <summary>
        ///     Occurs when an item was removed.
        /// </summary>
        public event ItemEventHandler ItemRemoved
        {
            add
            {
                itemRemoved += value;
            }

            remove
            {
                itemRemoved -= value;
            }
        }









        //
        // Constructors
        //

        /// <summary>
        ///     Initializes a new instance of this class.
        /// </summary>
        public ComplexListBox()
            : base(new PanelEx())
        {
            // Scrolls by default; SetAutoSize turns scrolling off when the panel is to grow with
            // its content instead.
            InnerControl.AutoScroll = true;
            // Re-stacks the editors whenever the visible client area changes, so each editor keeps
            // the panel's full client width.
            InnerControl.ClientSizeChanged += OnInternalClientSizeChanged;

            controls           = new ItemEditorCollection();
            // The item collection calls back into this list box to create and remove editors, so
            // it needs this instance.
            items              = new ItemCollection<T>(this);
        }








        //
        // Methods
        //

        /// <summary>
        ///     Creates new control to represent the given item.
        /// </summary>
        /// 
        /// <param name="item">
        ///     The item to create a control for.
        /// </param>
        protected abstract ItemEditor CreateControl(T item);

        /// <summary>
        ///     Raises the Disposed event.
        /// </summary>
        /// 
        /// <param name="e">
        ///     The event data.
        /// </param>
        protected override void OnDisposed(EventArgs e)
        {
            // Clearing the items disposes each remaining editor and raises ItemRemoved once for
            // every item left.
            base.OnDisposed(e);
            items.Clear();
        }

        /// <summary>
        ///     Raises the ItemAdded event.
        /// </summary>
        /// 
        /// <param name="e">
        ///     The event data.
        /// </param>
        protected virtual void OnItemAdded(ItemEventArgs e)
        {
            if (itemAdded != null)
            {
                itemAdded(this, e);
            }
        }

        /// <summary>
        ///     Raises the ItemRemoved event.
        /// </summary>
        /// 
        /// <param name="e">
        ///     The event data.
        /// </param>
        protected virtual void OnItemRemoved(ItemEventArgs e)
        {
            if (itemRemoved != null)
            {
                itemRemoved(this, e);
            }
        }

        /// <summary>
        ///     Performs layout operations for the child controls.
        /// </summary>
        protected virtual void PerformLayout()
        {
            // Setting Width below raises each editor's SizeChanged; the flag keeps
            // OnControlSizeChanged from re-entering this method.
            ignoreSizeChanged = true;

            // Editors are stacked top to bottom with no gap from the scrolled top; unscrolled, heights
            // 20, 30 and 25 give tops 0, 20 and 50.
            int         y = InnerControl.AutoScrollPosition.Y;

            foreach (ItemEditor control in controls)
            {
                control.Width = InnerControl.ClientSize.Width;
                control.Top = y;
                y += control.Height;
            }

            ignoreSizeChanged = false;
        }

        /// <summary>
        /// An editor disposed from elsewhere takes its model item out of the collection too.
        /// Because the lists are aligned, the editor's index is also the item's index.
        /// </summary>
        private void OnControlDisposed(object sender, EventArgs e)
        {
            ItemEditor          control;

            control = (ItemEditor) sender;

            // Editors already taken out by RemoveAt are not in the list, so their disposal is
            // ignored here.
            if (controls.Contains(control))
            {
                int index = controls.IndexOf(control);
                items.RemoveAt(index);
            }
        }

        /// <summary>
        /// Lets an editor that changes its own size push the editors below it up or down.
        /// </summary>
        private void OnControlSizeChanged(object sender, EventArgs e)
        {
            if (ignoreSizeChanged)
            {
                return;
            }

            PerformLayout();
        }

        private void OnInternalClientSizeChanged(object sender, EventArgs e)
        {
            PerformLayout();
        }

        /// <summary>
        /// Only creates and places the editor; the caller inserts the model afterwards. A
        /// CreateControl failure therefore leaves both lists unchanged.
        /// </summary>
        private void Insert(T item, int index)
        {
            EnsureNotDisposed();
            Accessory.EnsureNotNull("item", item);

            ItemEditor          control;

            control = CreateControl(item);
            // Parenting the editor to the inner panel is what makes it visible and scrollable
            // inside the list box.
            control.Parent = InnerControl;
            control.SizeChanged += OnControlSizeChanged;
            control.Disposed += OnControlDisposed;
            controls.Insert(index, control);

            PerformLayout();
        }

        /// <summary>
        /// Does nothing for an item that is not in the collection. The model must still be in the
        /// items list when this runs, because its index is read from there.
        /// </summary>
        private void Remove(T item)
        {
            if (items.Contains(item) == false)
            {
                return;
            }

            RemoveAt(items.IndexOf(item));
        }

        /// <summary>
        /// Removes only the editor at the index; the caller removes the model.
        /// </summary>
        private void RemoveAt(int index)
        {
            ItemEditor          control;

            control = controls[index];
            // Handlers are detached before Dispose so that disposing the editor here does not call
            // OnControlDisposed and remove the item a second time.
            control.SizeChanged -= OnControlSizeChanged;
            control.Disposed -= OnControlDisposed;
            controls.RemoveAt(index);
            control.Dispose();

            PerformLayout();
        }

        private void RaiseItemAdded(object item)
        {
            OnItemAdded(new ItemEventArgs(item));
        }

        private void RaiseItemRemoved(object item)
        {
            OnItemRemoved(new ItemEventArgs(item));
        }

        private void SetAutoSize(bool autoSize)
        {
            // AutoScroll and AutoSize are kept opposite: a panel that grows to fit its content
            // never scrolls.
            InnerControl.AutoScroll = !autoSize;
            InnerControl.AutoSize = autoSize;
        }

        private void EnsureNotDisposed()
        {
            if (IsDisposed == false)
            {
                return;
            }

            // The exception carries the runtime type name, so a subclass reports its own name.
            throw new ObjectDisposedException(GetType().Name);
        }






        //
        // Subclasses
        //

        /// <summary>
        ///     Represents a list box's item collection.
        /// </summary>
        public sealed class ItemCollection<t> : Collection<t>
        {
            //
            // Fields
            //

            ComplexListBox<t>      parent;







            //
            // Constructors
            //

            internal ItemCollection(ComplexListBox<t> parent)
            {
                Accessory.EnsureNotNull("parent", parent);
                this.parent = parent;
            }








            //
            // Methods
            //

            /// <summary>
            ///     Appends an object to the end of this collection.
            /// </summary>
            ///
            /// <param name="item">
            ///     The object to add to the collection.
            /// </param>
            public override void Add(t item)
            {
                // Null items are rejected before any editor is created.
                Accessory.EnsureNotNull("item", item);

                // The editor is created first and the model is stored afterwards, so ItemAdded is
                // only raised once both lists hold the new entry.
                parent.Insert(item, base.Count);
                base.Add(item);

                parent.RaiseItemAdded(item);
            }

            /// <summary>
            ///     Appends the elements of the specified array to the end of this collection.
            /// </summary>
            ///
            /// <param name="items">
            ///     The objects to add to the collection.
            /// </param>
            public override void AddRange(t[] items)
            {
                // Items are added one at a time; if one fails, the items before it stay added.
                Accessory.EnsureNotNull("items", items);

                foreach (t item in items)
                {
                    Add(item);
                }
            }

            /// <summary>
            ///     Removes all elements from this collection.
            /// </summary>
            public override void Clear()
            {
                // Removing from the front until empty sends every item through Remove, so each
                // editor is disposed and each ItemRemoved is raised. An empty collection does
                // nothing.
                while (base.Count > 0)
                {
                    RemoveAt(0);
                }
            }

            /// <summary>
            ///     Inserts an object at the specified index.
            /// </summary>
            /// 
            /// <param name="index">
            ///     The zero-based index of the element to get.
            /// </param>
            ///
            /// <param name="item">
            ///     The object to insert.
            /// </param>
            public override void Insert(int index, t item)
            {
                Accessory.EnsureNotNull("item", item);

                // The same index is used for the editor and the model, keeping the two lists
                // aligned.
                parent.Insert(item, index);
                base.Insert(index, item);

                parent.RaiseItemAdded(item);
            }

            /// <summary>
            ///     Removes the specified <i>item</i> from this collection.
            /// </summary>
            /// 
            /// <param name="item">
            ///     The item to remove from the collection.
            /// </param>
            public override void Remove(t item)
            {
                // An item that is not in the collection is neither removed nor reported.
                if (!base.Contains(item))
                {
                    return;
                }

                // The editor must be removed while the model is still in the list, because its
                // position is looked up by the model's index.
                parent.Remove(item);
                base.Remove(item);

                parent.RaiseItemRemoved(item);
            }

            /// <summary>
            ///     Removes the element at the specified index of this collection.
            /// </summary>
            /// 
            /// <param name="index">
            ///     The zero-based index of the element to remove.
            /// </param>
            public override void RemoveAt(int index)
            {
                // Goes through Remove so that removing by index also disposes the editor and
                // raises ItemRemoved.
                Remove(this[index]);
            }

            /// <summary>
            ///     Disallows default sorting for collections with a fixed set of items at runtime.
            /// </summary>
            public override void Sort(IComparer<t> comparer)
            {
                // Reordering only the model list would break the index pairing with the editors,
                // so every Sort overload throws.
                throw new InvalidOperationException();
            }

            /// <summary>
            ///     Disallows default sorting for collections with a fixed set of items at runtime.
            /// </summary>
            public override void Sort(int index, int count, IComparer<t> comparer)
            {
                throw new InvalidOperationException();
            }

            /// <summary>
            ///     Disallows default sorting for collections with a fixed set of items at runtime.
            /// </summary>
            public override void Sort(Comparison<t> comparison)
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        ///     Represents item editor's base class.
        /// </summary>
        public abstract class ItemEditor : BoxedControl<PanelEx>
        {
            /// <summary>
            ///     Initializes a new instance of this class.
            /// </summary>
            public ItemEditor()
                : base(new PanelEx())
            {
            }
        }

        /// <summary>
        ///     Represents item editor colection.
        /// </summary>
        /// 
        public sealed class ItemEditorCollection : IEnumerable<ItemEditor>
        {
            //
            // Fields
            //

            List<ItemEditor>       items;







            //
            // Properties
            //

            /// <summary>
            ///     Gets a <i>ItemEditor</i> at a specified index.
            /// </summary>
            /// 
            /// <param name="index">
            ///     The zero-based index of the element to get.
            /// </param>
            public ItemEditor this[int index]
            {
                get
                {
                    return items[index];
                }
            }

            /// <summary>
            ///     Gets the number of elements in the collection.
            /// </summary>
            /// 
            public int Count
            {
                get
                {
                    return items.Count;
                }
            }







            //
            // Constructors
            //

            /// <summary>
            ///     Initializes a new instance of this class.
            /// </summary>
            public ItemEditorCollection()
            {
                items = new List<ItemEditor>();
            }





            //
            // Methods
            //

            /// <summary>
            ///     Determines whether a <i>ItemEditor</i> is in the ItemEditorCollection.
            /// </summary>
            /// 
            /// <param name="item">
            ///     The object to locate in the ItemEditorCollection.
            /// </param>
            /// 
            /// <returns>
            ///     True if item is found in the ItemEditorCollection;
            ///     otherwise, false.
            /// </returns>
            public bool Contains(ItemEditor item)
            {
                return items.Contains(item);
            }

            /// <summary>
            ///     Returns an enumerator that iterates through the collection.
            /// </summary>
            /// 
            /// <returns>
            ///     Returns an <i>ItemEditorCollection.IEnumerator</i>.
            /// </returns>
            public IEnumerator<ItemEditor> GetEnumerator()
            {
                return ((IEnumerable<ItemEditor>) items).GetEnumerator();
            }

            /// <summary>
            ///     Searches for the specified <i>ItemEditor</i> and returns the
            ///     zero-based index of the first occurrence within the entire collection.
            /// </summary>
            /// 
            /// <param name="item">
            ///     The object to locate in the ItemEditorCollection.
            /// </param>
            /// 
            /// <returns>
            ///     The zero-based index of the first occurrence of item within the
            ///     entire collection, if found; otherwise, –1.
            /// </returns>
            public int IndexOf(ItemEditor item)
            {
                return items.IndexOf(item);
            }

            /// <summary>
            /// Internal, so that only the list box can change the editors and keep them aligned
            /// with the items.
            /// </summary>
            internal void Insert(int index, ItemEditor item)
            {
                items.Insert(index, item);
            }

            internal void RemoveAt(int index)
            {
                items.RemoveAt(index);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        ///     Specifies events related to list box items.
        /// </summary>
        /// 
        public class ItemEventArgs : EventArgs
        {
            //
            // Fields
            //

            private object         item;







            //
            // Properties
            //

            /// <summary>
            ///     Gets the item this event relates to.
            /// </summary>
            /// 
            public object Item
            {
                get
                {
                    return item;
                }
            }








            //
            // Constructors
            //

            /// <summary>
            ///     Initializes a new instance of the ItemEventArgs class.
            /// </summary>
            /// 
            /// <param name="item">
            ///     The item to be stored in the Item porperty.
            /// </param>
            public ItemEventArgs(object item)
            {
                // Stored as object, so handlers cast it back to the list box's model type.
                this.item = item;
            }
        }

        /// <summary>
        ///     Defines an event handler that conveys information about list box items.
        /// </summary>
        /// 
        /// <param name="sender">
        ///     The sender of the event.
        /// </param>
        /// 
        /// <param name="e">
        ///     An ItemEventArgs that contains the item that is relates to this event.
        /// </param>
        public delegate void ItemEventHandler(object sender, ItemEventArgs e);
    }
}
