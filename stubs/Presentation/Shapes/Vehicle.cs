// Stand-in for the map view's data (Solribex.Presentation.View.Components.Shapes): the vehicle drawn on the map,
// its implement and sections, and the view modes.
using System.Collections.Generic;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geometry.DoublePrecision;
using Solribex.Presentation.View.Components.Shapes.Enums;

namespace Solribex.Presentation.View.Components.Shapes.Enums
{
    public enum ImplementStatus
    {
        Inactive,
        Active,
    }

    public enum ImplementType
    {
        Spreader,
    }

    public enum ViewMode
    {
        LockedNavigation,
    }
}

namespace Solribex.Presentation.View.Components.Shapes.Domain
{
    public class Vehicle
    {
        public bool FixVechicleAtCenterInLockedNavigation { get; set; }

        public double VehicleHeight { get; set; }

        public double VehicleWidth { get; set; }

        public bool VehicleInMovement { get; set; }

        public Point2D VehiclePosition { get; set; }

        /// <summary>Degrees clockwise from north.</summary>
        public double VehicleRotation { get; set; }

        public bool VehicleVisible { get; set; }

        public VehicleImplement Implement { get; set; }
    }

    public class VehicleImplement
    {
        public bool ImplementVisible { get; set; }

        public IList<VehicleImplementSection> ImplementSections { get; set; }

        public ImplementType ImplementType { get; set; }

        public double ImplementSectionHeight { get; set; }

        public double ImplementSectionWidth { get; set; }

        public Color ImplementSectionActiveColor { get; set; }

        public Color ImplementSectionInactiveColor { get; set; }
    }

    public class VehicleImplementSection
    {
        public ImplementStatus Status { get; set; }
    }
}
