namespace Common.Locale.Objects {
}
