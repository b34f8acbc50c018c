/*
 * Shows an image in a self-painted, double-buffered control and lets the user edit it through
 * handler objects that depend on the mode. The image, its edited copy and the applied actions live
 * in a SubEditor; this control forwards calls to it and repaints. Setting Mode disposes the
 * current handler and creates one for the new mode, and painting, rotating and cropping go through
 * that handler. One zoom scale sizes the control to the edited image and drives conversions
 * between canvas (image) and world (control) coordinates. UpdateUI is raised after image, mode,
 * zoom or revert changes so outside UI can refresh.
 */
namespace XMAS.Images
{
    using System.Windows.Forms;
    using System.Drawing;
    public class ImageEditor : System.Windows.Forms.UserControl
    {
        #region mode private datas
        /// <summary>
        /// Current editing mode; it is read and written through the Mode property, whose setter
        /// keeps uiHandler in step with it.
        /// </summary>
        private Mode mode;
        private System.Windows.Forms.ContextMenu contextMenu1;
        #endregion
        private System.Windows.Forms.MenuItem menuItem1;
        private SubEditor sEditor;
        /// <summary>
        /// Handler for the current mode; it is owned by this control, which disposes it on a mode
        /// change and in Dispose.
        /// </summary>
        private ImageEditorUIHandler uiHandler;
        private System.ComponentModel.Container components = null;

        #region region zooming member
        /// <summary>
        /// Multiplier from image pixels to control pixels; 1.0 shows the image at its own size.
        /// </summary>
        private double  scale=1.0;
        #endregion

        // attribute methods
        public ImageEditor()
        {
            InitializeComponent();

            // default mode to none;
            this.Mode = Mode.None;
            
            // Set the control so that it won't be painted until all 
            // pending Paint messages are serviced.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // Set the UserPaint and AllPaintingInWmPaint style bits to 
            // tell the system that the control will handle its own 
            // Paint messages.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // sEditor is created only after Mode has been set above, so any handler built by that
            // assignment is constructed before sEditor exists; the Mode setter acts only when the
            // value differs from the field's current value.
            sEditor = new SubEditor();

        }

        

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if(uiHandler!=null)
                    uiHandler.Dispose();
            }
            base.Dispose( disposing );
        }

        [System.ComponentModel.Description("Gets or sets Image"),
        System.ComponentModel.Browsable(true)
        ]
        public System.Drawing.Image Image
        {
            get
            {
                return sEditor.Image;
            }
            set
            {
                sEditor.Image = value;
                // With no image the control falls back to a fixed 300 by 300 size; otherwise it
                // takes the edited image scaled by the zoom, so 100 by 50 at scale 2 gives 200 by
                // 100.
                if(sEditor.Image==null)
                    Size=new System.Drawing.Size(300,300);
                else
                    Size=toWorldCoordinate(sEditor.EditedImage.Size);
                if(uiHandler!=null)
                    uiHandler.reset();
                this.Invalidate();
                OnUpdateUI(System.EventArgs.Empty);
                
            }
        }
        public string GetClipDescription()
        {
            return sEditor.GetEditImageDescription();
        }
        public System.Drawing.Image EditedImage
        {
            get
            {
                return sEditor.EditedImage;
            }
        }

       
        #region get set attribute member funcs
        
        [System.ComponentModel.Browsable(true),
         System.ComponentModel.Description("the mode the editor is in")
            ]
        // the mode the editor is in
        public Mode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                if(mode!=value)
                {
                    mode=value;

                    // The old handler is disposed before the new one is created, so only one
                    // handler is live at a time.
                    if(uiHandler!=null)
                        uiHandler.Dispose();

                    switch(mode)
                    {
                    case Mode.DrawRectangle:
                        uiHandler=new DrawRectangleUIHandler(this);
                        break;
                    case Mode.Selection:
                        uiHandler=new CropImageUIHandler(this);
                        break;
                    case Mode.Annotate:
                        uiHandler=new AnnotationUIHandler(this);
                        break;
                    case Mode.None:
                        uiHandler=new DefaultUIHandler(this);
                        break;

                    }
                    Invalidate();
                    OnUpdateUI(System.EventArgs.Empty);
                    
                    

                }
            }
        }

        public void Rotate90()
        {
            // Rotation applies only in None mode with the default handler; afterwards the control
            // is resized from the edited image, whose dimensions the rotation may have changed.
            if(this.Mode==Mode.None)
                if(uiHandler is DefaultUIHandler)
                {
                    DefaultUIHandler handle=uiHandler as DefaultUIHandler;
                    handle.rotate();
                    Size=toWorldCoordinate(sEditor.EditedImage.Size);
                }
        }
        /* business rules */
        public bool CanRotate()
        {
            if(this.Mode==Mode.None)
                return true;
            return false;
        }
        /* business rules */
        public bool CanCrop()
        {
            // Cropping is possible only in Selection mode, and then only when the crop handler
            // agrees.
            if(this.Mode==Mode.Selection)
                if(uiHandler is CropImageUIHandler)
                {
                    CropImageUIHandler handle=uiHandler as CropImageUIHandler;
                    return handle.CanCrop();
                }else
                    return false;
                else
                    return false;
        }


        #endregion


        public bool CanZoom()
        {
            return true;
        }
       
 

        public event UpdateUIEventHandler UpdateUI;

        protected virtual void OnUpdateUI(System.EventArgs e)
        {
            // Note: A more complex layered class hierarchy may not want to 
            // assume that UpdateUI has subscribers.
            if(UpdateUI!=null)
                UpdateUI(this,e);
        }
        /// <summary>
        /// Lets other types in this assembly raise UpdateUI without access to the protected
        /// OnUpdateUI.
        /// </summary>
        internal void update()
        {
            OnUpdateUI(System.EventArgs.Empty);
        }
        public event ZoomEventHandler Zoomed;

        protected virtual void OnZoomed(System.EventArgs e)
        {
            if(Zoomed!=null)
            {
                Zoomed(this,e);
            }
        
        }

        public void AddAction(IImageViewerAction action)
        {
            sEditor.AddAction(action);
            this.Invalidate();
        }

        public void RemoveAction(IImageViewerAction action)
        {
            sEditor.RemoveAction(action);
            this.Invalidate();
        }


        public void AddAllActions(ActionBuffer buffer)
        {
            sEditor.AddAllActions(buffer);
            // The zoom stored in the buffer is applied after its actions have been added.
            this.ZoomFactor=buffer.Zoom;
            this.Invalidate();
        }

        
        public void Crop()
        {
            if(this.Mode==Mode.Selection)
                if(uiHandler is CropImageUIHandler)
                {
                    CropImageUIHandler handle=uiHandler as CropImageUIHandler;
                    handle.crop();
                    Size=toWorldCoordinate(sEditor.EditedImage.Size);
                }
        }
        #region region methods: zooming
        public double ZoomFactor
        {
            get
            {
                return scale;
            }
            set 
            {
                // The value is stored before the zero check, so a zero scale is kept but skips
                // resizing, repainting, the UpdateUI event and passing the zoom to SubEditor.
                scale=value;
                if(scale==0)
                    return;

                if(sEditor.Image!=null)
                    Size=toWorldCoordinate(
                        sEditor.EditedImage.Size
                    );
                
                Invalidate();

                OnUpdateUI(System.EventArgs.Empty);
                // SubEditor receives the zoom only after the control has been resized and UpdateUI
                // has been raised.
                sEditor.SetZoom(scale);
                
            }
        }
        /// <summary>
        /// Canvas conversions divide by scale and world conversions multiply, each truncating
        /// toward zero; at scale 1.5, 101 becomes 151 in world space and 151 converts back to 100,
        /// so a round trip can lose a pixel.
        /// </summary>
        public Size toCanvasCoordinate(Size size)
        {
            return new Size((int)((size.Width/scale)) ,(int)((size.Height/scale)) );
        }
        public Size toWorldCoordinate(Size size)
        {
            return new Size((int)((size.Width*scale)),(int)((size.Height*scale)));
        }
        public Point toCanvasCoordinate(Point point)
        {
            return new Point((int)((point.X/scale)),(int)((point.Y/scale)));
        }
        public Point toWorldCoordinate(Point point)
        {
            return new Point((int)((point.X*scale)),(int)((point.Y*scale)));
        }
        public Rectangle toCanvasCoordinate( Rectangle rect)
        {
            return new Rectangle((int)((rect.X/scale)),
                (int)((rect.Y/scale)),
                (int)((rect.Width/scale)),
                (int)((rect.Height/scale)));
        }
        public Rectangle toWorldCoordinate( Rectangle rect)
        {
            return new Rectangle((int)((rect.X*scale)),
                (int)((rect.Y*scale)),
                (int)((rect.Width*scale)),
                (int)((rect.Height*scale)));
        }
        /// <summary>
        /// The double overloads keep the fraction, so they round-trip apart from floating-point
        /// error.
        /// </summary>
        public double toCanvasCoordinate( double dbl)
        {
            return dbl/scale;
        }
        public double toWorldCoordinate( double dbl)
        {
            return dbl*scale;
        }
        public int toCanvasCoordinate( int  i)
        {
            return (int)(i/scale);
        }
        public int toWorldCoordinate( int i)
        {
            return (int)(i*scale);
        }
        public void Revert()
        {
            // Switching to None first replaces the current handler with the default one, and the
            // zoom reset resizes the control before SubEditor reverts, so the size is set again
            // afterwards from the reverted image.
            this.Mode=Mode.None;
            ZoomFactor=1.0;
            
            sEditor.Revert();
            if(sEditor.EditedImage!=null)
                Size=toWorldCoordinate(sEditor.EditedImage.Size);
            

            if(uiHandler!=null)
                uiHandler.reset();
            
            OnUpdateUI(System.EventArgs.Empty);
        }
        #endregion
        protected override void OnPaint(PaintEventArgs args)
        {
            base.OnPaint (args);

            // The handler paints only when an image is loaded and a handler exists; otherwise the
            // default rendering draws the edited image or a message.
            if( sEditor.Image!=null && uiHandler != null)
                
            {
               uiHandler.Render(args.Graphics);
            }
            else
            // nothing is loaded simply render the default
                RenderDefault( args.Graphics );
        }
     
       
        public void RenderDefault(Graphics g)
        {
            // The transform scales all later drawing, so the image is drawn at its pixel size and
            // appears zoomed; the message text is scaled too.
            g.ScaleTransform((float)scale,(float)scale);
            if(sEditor.EditedImage!=null)
                g.DrawImage(sEditor.EditedImage,0,0);
            else
            {
                SolidBrush brush=new SolidBrush(ForeColor);
                g.DrawString("No resource or Clip Loaded",Font,
                    brush,0,0);
                // The brush is created for each paint and released straight after drawing.
                brush.Dispose();
            }
        }
        #region region component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
           this.contextMenu1 = new System.Windows.Forms.ContextMenu();
           this.menuItem1 = new System.Windows.Forms.MenuItem();
           this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItem1});
           this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
           // 
           // menuItem1
           // 
           this.menuItem1.Index = 0;
           this.menuItem1.Text = "Revert to Original Image";
           this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
           // 
           // ImageEditor
           // 
           this.ContextMenu = this.contextMenu1;
           this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
           this.Name = "ImageEditor";
           this.Size = new System.Drawing.Size(248, 216);

        }
        #endregion




        #region region context Menu
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            Revert();
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {

        }

        private void menuItem3_Click(object sender, System.EventArgs e)
        {

        }
        #endregion
        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {

        }
        public ISelectableViewerAction GetActionAtPoint(int x,int y)
        {

            // The point is passed to SubEditor unconverted, so callers must give it in whatever
            // coordinate space SubEditor's lookup expects.
            return     sEditor.LastActionAtPoint(x,y);       
        }
    }
}
