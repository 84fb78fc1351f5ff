using System.ComponentModel;

using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Drawing3D {
  [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Direction3D {
    private double _lat;
    private double _lon;

    // for faster angle calc.
    private double _sinLat;
    private double _cosLat;
    private double _sinLon;
    private double _cosLon;
    private Point3D _coords;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public Direction3D()
      : this(0, 0) {
    }

    /// <summary>
    /// Create a new Direction3D using latitude and longitude.
    /// </summary>
    public Direction3D(double lat, double lon) {
      _coords = new Point3D();
      Set(lat, lon);
    }

    /// <summary>
    /// Create a new Direction3D using point.
    /// </summary>
    public Direction3D(IPoint3D p) {
      _coords = new Point3D();
      Set(p);
    }

    /// <summary>
    /// The latitude.
    /// </summary>
    public double Lat {
      get { return _lat; }
      set {
	// Floor wraps any input into [0, 360). For example, -30 gives mul -1 and a result of 330, and
	// 725 gives 5.
	double mul = System.Math.Floor(value / 360);
	_lat = value - mul * 360;
	_sinLat = Math.SinD(_lat);
	_cosLat = Math.CosD(_lat);
	UpdateCoords();
      }
    }

    /// <summary>
    /// The longitude.
    /// </summary>
    public double Lon {
      get { return _lon; }
      set {
	double mul = System.Math.Floor(value / 360);
	_lon = value - mul * 360;
	_sinLon = Math.SinD(_lon);
	_cosLon = Math.CosD(_lon);
	UpdateCoords();
      }
    }

    /// <summary>
    /// Return As point.
    /// </summary>
    public Point3D Point {
      get { return new Point3D(_coords); }
    }

    /// <summary>
    /// Set lat and lon.
    /// </summary>
    public void Set(double lat, double lon) {
      // Each setter rebuilds the coordinates, so between these two calls the point combines the
      // new latitude with the old longitude.
      Lat = lat;
      Lon = lon;
    }

    /// <summary>
    /// Set lat and lon as dir.
    /// </summary>
    public void Set(Direction3D dir) {
      if (dir != null) {
	Lat = dir.Lat;
	Lon = dir.Lon;
      } else {
	Lat = 0;
	Lon = 0;
      }
    }

    /// <summary>
    /// Set direction from point.
    /// </summary>
    public void Set(IPoint3D pt) {
      // _coords briefly holds the raw point so its length can be taken; the Lat and Lon setters
      // then overwrite it with the unit vector. A zero-length input gives lat 0, lon 0, which is
      // the point (1, 0, 0).
      _coords.Set(pt);
      float len = _coords.Length;
      if (len > 0) {
	double normZ = _coords.Z / len;
	// Asin returns -90..90 and Atan2 returns -180..180, and the setters wrap negative values. For
	// example, (0, -1, 0) becomes lat 0, lon 270.
	double lat = Math.RAD2DEG * System.Math.Asin(normZ);
	double lon =
	  Math.RAD2DEG * System.Math.Atan2(_coords.Y, _coords.X);
	Lat = lat;
	Lon = lon;
      } else {
	Lat = 0;
	Lon = 0;
      }
    }

    /// <summary>
    /// Normalize to lat 0..90(or 270..360) degree.
    /// </summary>
    public void Normalize() {
      double lat = _lat;
      double lon = _lon;
      if (lat > 180) {
	lat = lat - 360;
      }

      // A latitude past a pole is folded back and the longitude turned half a circle, which keeps
      // the same unit vector. For example, lat 120, lon 10 becomes lat 60, lon 190.
      if (System.Math.Abs(lat) > 90) {
	lon += 180;
	lat = 180 - lat;
      }

      Lat = lat;
      Lon = lon;
    }

    //============================================================
    // private.
    //============================================================
    private void UpdateCoords() {
      // lat 0, lon 90 gives (0, 1, 0), and lat 90 gives (0, 0, 1) for any longitude.
      _coords.X = (float)(_cosLon * _cosLat);
      _coords.Y = (float)(_sinLon * _cosLat);
      _coords.Z = (float)_sinLat;
    }

    //============================================================
    // overridden.
    //============================================================
    /// <summary>
    /// Format as a string.
    /// </summary>
    public override string ToString() {
      return "lat=" + Strings.Format((float)_lat) + "; " + "lon=" + Strings.Format((float)_lon);
    }
  }
}
