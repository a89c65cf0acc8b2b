/*
 * A chain of handlers: handleTag runs execute on the first handler whose isThisTag accepts the
 * tag, following the NextHandler links. When the chain ends with no match, the last handler stores
 * a new DefaultTagHandler as its next link and runs its execute. Later unmatched tags are then
 * passed to that same handler's handleTag.
 */
namespace PipeGallery.SensorHubTag
{
    public abstract class TagHandler
    {
        private TagHandler nextHandler;

        public abstract  bool isThisTag(Tag tag);

        public abstract void execute(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag);

        public TagHandler NextHandler
        {
            get { return nextHandler; }
            set { nextHandler = value; }
        }

        public void handleTag(Tag tag, string devCode, CellTag cellTag, SystemDateTag systemDateTag)
        {
            
            if (isThisTag(tag))
            {
                execute(tag, devCode, cellTag, systemDateTag);
            }
            else
            {
                if (nextHandler != null)
                {
                    nextHandler.handleTag(tag, devCode, cellTag, systemDateTag);
                }
                else
                {
                    nextHandler = new DefaultTagHandler();
                    nextHandler.execute(tag, devCode, cellTag, systemDateTag);
                }
            }
        }


    }
}
