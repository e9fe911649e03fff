// Most files of this part are in the global namespace but use the library's own types
// (enums, BarcodeException, BoundingBox, PointD...) from Neodynamic.Web.MVC.Barcode.
global using Neodynamic.Web.MVC.Barcode;
