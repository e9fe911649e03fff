/// <summary>
/// Lets the base encoder draw the symbol, then rebuilds its bar collection. Two leading bars go at
/// x 0 and at twice the module size; each is module size minus bar spacing wide and as tall as the
/// symbol. Every original rectangle is copied after them, moved right by five module sizes, or by
/// five times module size minus spacing when spacing is non-zero. With module 2 and spacing 0.5 the
/// leading bars sit at 0 and 4, 1.5 wide, and the rest move 7.5.
/// </summary>
internal sealed class ResponsePlusBarcode : BarcodeBase
{
        protected override void Encode()
        {
            base.Encode();

            double offset = this.GetModuleSize() * 5d;
            if (this.GetBarSpacing() != 0d)
                offset = (this.GetModuleSize() - this.GetBarSpacing()) * 5d;

            SymbolMetrics bounds = this.GetBarCollection().GetSize();

            BarCollection layout = new BarCollection();

            //the two leading bars
            layout.GetRectangles().Add(new ModuleRectangle(0d, 0d, this.GetModuleSize() - this.GetBarSpacing(), bounds.GetHeight()));
            layout.GetRectangles().Add(new ModuleRectangle(this.GetModuleSize() * 2d, 0d, this.GetModuleSize() - this.GetBarSpacing(), bounds.GetHeight()));

            //shift the symbol modules to the right
            foreach (ModuleRectangle item in this.barCollection.GetRectangles())
            {
                // ModuleRectangle is a value type, so a new copy is built with only X changed.
                ModuleRectangle shifted = default(ModuleRectangle);
                shifted.SetBoolValue(item.GetBoolValue());
                shifted.SetHeight(item.GetHeight());
                shifted.SetWidth(item.GetWidth());
                shifted.SetTop(item.GetTop());
                shifted.SetLeft(item.GetLeft() + offset);
                layout.GetRectangles().Add(shifted);
            }

            this.SetBarCollection(layout);
        }
}
