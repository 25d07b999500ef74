namespace DigitalRubyShared
{
}
