namespace Valtatia.ExLabel.My
{
}
