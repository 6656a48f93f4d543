namespace android.content
{

}
