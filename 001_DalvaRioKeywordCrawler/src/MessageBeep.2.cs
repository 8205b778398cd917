namespace DalvaRio.KeywordCrawler
{
}
